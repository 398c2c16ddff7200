using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Scenes;
using static Stage;

public class LevelTests2
{
    static GameObject image(string name, float x, float y, float size = 100)
    {
        return ui<Image>(name, canvas, x, y, size, size).gameObject;
    }

    static void down(Component handler)
    {
        handler.GetComponent<IPointerDownHandler>().OnPointerDown(new PointerEventData());
    }

    [Fact]
    public void Level16PanWithTwoFingersThenSwitchOn()
    {
        Level16 level = level<Level16>(15, l =>
        {
            l.bg = ui<Image>("bg", canvas, 0, 0, 1440, 1280).gameObject;
            l.house = image("house", 0, 0);
            l.desk = image("desk", 0, -300);
            l.light = image("light", 0, 400);
            image("top", 0, 450).transform.SetParent(l.light.transform, true);
            l.switchBtn = image("switch", 200, 0);
            l.watch = image("watch", -200, 300);
        });
        for (int i = 0; i < 20; i++)
        {
            Input.touches = new[] { new Touch { position = new Vector2(100 + 30 * i, 600), phase = TouchPhase.Moved },
                new Touch { position = new Vector2(200 + 30 * i, 700), phase = TouchPhase.Moved } };
            Host.Frame();
        }
        Input.touches = new Touch[0];
        Assert.Equal(3.6f, level.bg.transform.position.x, 3);
        Assert.Equal(3.96f, level.desk.transform.position.x, 3);
        level.turnOn();
        Host.Run(1.4f);
        Assert.Equal("Level16", loaded.Last());
        Assert.InRange(level.bg.GetComponent<Image>().color.b, 0, 0.5f);
        Host.Run(0.2f);
        solved(15);
    }

    [Fact]
    public void Level17PlayTheTuneBack()
    {
        Level17 level = level<Level17>(16, l =>
        {
            l.bg = Enumerable.Range(0, 7).Select(i => ui<Image>("bg" + i, canvas, 0, 0, 10, 10)).ToArray();
            l.handle = Enumerable.Range(0, 8).Select(i => ui<Image>("key" + i, canvas, 0, 0, 10, 10)).ToArray();
            Array.ForEach(l.handle, key => key.gameObject.AddComponent<Level17_item>());
        });
        AudioSource notes = level.GetComponent<AudioSource>();
        Host.Run(5.6f);
        Assert.Equal("1 1 5 5 6 6 5", string.Join(" ", notes.played.Select(c => c.name.Split('/').Last())));
        Assert.Equal(0.3f, Stage.music.volume);
        down(level.handle[1]);
        Host.Run(5.6f);
        Assert.Equal(15, notes.played.Count);
        foreach (int key in new[] { 0, 0, 4, 4, 5, 5, 4 })
            down(level.handle[key]);
        Host.Run(1.6f);
        solved(16);
        Assert.Equal(1, Stage.music.volume);
    }

    [Fact]
    public void Level18DropTheTargetInTheZone()
    {
        Level18 level = level<Level18>(17, l =>
        {
            l.movable = new[] { ui<Text>("zone", canvas, 0, 300, 300, 200) };
            l.target = ui<Text>("target", canvas, 0, -300, 100, 100);
        });
        Vector2 target = screenPoint(level.target);
        drag(target, target + new Vector2(0, 200), 5);
        Assert.Equal(target, screenPoint(level.target));
        drag(target, target + new Vector2(0, 650), 5);
        solved(17);
    }

    [Fact]
    public void Level19PressTenTimes()
    {
        Level19 level = level<Level19>(18, l =>
        {
            l.items = Enumerable.Range(0, 10).Select(i => ui<Image>("item" + i, canvas, 0, 0, 10, 10)).ToList();
            l.right = ui<DotButton>("right", canvas, 200, -500, 100, 100);
        });
        for (int i = 0; i < 10; i++)
            down(level.right);
        Assert.Equal(new Color(1, 1, 0), level.items[9].color);
        Host.Frame();
        solved(18);
    }

    [Fact]
    public void Level19_bakColourAllTen()
    {
        Level19_bak level = level<Level19_bak>(18, l =>
        {
            l.items = Enumerable.Range(0, 10).Select(i => ui<Image>("item" + i, canvas, 0, 0, 10, 10)).ToList();
            l.items.ForEach(item => item.color = Color.black);
            l.left = ui<DotButton>("left", canvas, -200, -500, 100, 100);
            l.right = ui<DotButton>("right", canvas, 200, -500, 100, 100);
            l.cover = ui<Image>("cover", canvas, 0, 0, 720, 128);
        });
        down(level.left);
        Host.Run(0.25f);
        Assert.Equal(1.28f, level.cover.transform.position.y, 3);
        down(level.right);
        Host.Run(0.25f);
        for (int i = 0; i < 10; i++)
        {
            down(level.left);
            down(level.right);
            Assert.Equal(new Color(1, 1, 0), level.items[(3 + i) % 10].color);
            down(level.right);
            Host.Run(0.25f);
        }
        solved(18);
    }

    [Fact]
    public void Level20PutEveryPieceInItsSlot()
    {
        Vector2[] slots = { new Vector2(0, 300), new Vector2(250, 0), new Vector2(0, -300), new Vector2(-250, 0) };
        Vector2[] offsets = { new Vector2(50, 50), new Vector2(100, 0), new Vector2(0, -100), new Vector2(-100, 50) };
        Level20 level = level<Level20>(19, l =>
        {
            l.black = slots.Select((s, i) => ui<Image>("black" + i, canvas, s.x, s.y, 100, 100)).ToArray();
            l.movable = slots.Select((s, i) => ui<Image>("piece" + i, canvas, s.x + offsets[i].x, s.y + offsets[i].y, 100, 100)).ToArray();
        });
        Vector3 piece0 = level.movable[0].transform.position;
        foreach (int i in new[] { 1, 3, 2, 0 })
        {
            drag(screenPoint(level.movable[i]), screenPoint(level.black[i]), 5);
            Assert.Equal(level.black[i].transform.position, level.movable[i].transform.position);
            Assert.NotEqual(piece0, level.movable[0].transform.position);
        }
        solved(19);
    }

    [Fact]
    public void Level21ShootTheBallToTheTarget()
    {
        Level21 level = level<Level21>(20, l =>
        {
            l.gameObject.AddComponent<EdgeCollider2D>().points = new Vector2[5];
            l.dest = obj<Transform>("dest", 0, 4).gameObject;
            l.ball = obj<Rigidbody2D>("ball", 0, -2).gameObject;
            l.ball.GetComponent<Rigidbody2D>().gravityScale = 0;
            l.ball.GetComponent<Rigidbody2D>().drag = 1;
            l.line = obj<LineRenderer>("line", 0, 0);
        });
        Vector2 ball = screenPoint(level.ball.transform);
        drag(ball, ball - new Vector2(0, 50), 5);
        Host.Run(2);
        Assert.Equal(Vector2.zero, level.ball.GetComponent<Rigidbody2D>().velocity);
        Assert.InRange(level.ball.transform.position.y, -1.9f, 0);
        ball = screenPoint(level.ball.transform);
        drag(ball, ball - new Vector2(0, 300), 5);
        Host.Run(2);
        solved(20);
    }
}
