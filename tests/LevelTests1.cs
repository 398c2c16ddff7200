using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Scenes;
using static Stage;

public class LevelTests1
{
    [Fact]
    public void Level1DragTheHandleDown()
    {
        Level1 level = null;
        Stage.level(0, () => level = level1());
        Vector2 handle = screenPoint(level.handle);
        drag(handle, handle - new Vector2(0, 300), 10);
        Assert.True(level.cover.fillAmount > 0.4f);
        Host.Run(1);
        Assert.Equal(0, level.cover.fillAmount);
        Assert.Equal(handle, screenPoint(level.handle));
        drag(handle, handle - new Vector2(0, 700), 35);
        solved(0);
    }

    [Fact]
    public void Level2MeetTheMirroredText()
    {
        Level2 level = level<Level2>(1, l =>
        {
            l.unmove = ui<Text>("unmove", canvas, 0, 300, 200, 80);
            l.move = ui<Text>("move", canvas, 0, -300, 200, 80);
        });
        Vector3 start = level.move.transform.position;
        Vector2 p = new Vector2(360, 1000);
        drag(p, p - new Vector2(0, 300), 10);
        Assert.Equal(start, level.move.transform.position);
        drag(p, p - new Vector2(0, 600), 20);
        solved(1);
    }

    [Fact]
    public void Level3HoldTheHandle()
    {
        Level3 level = level<Level3>(2, l =>
        {
            l.deal = ui<Image>("deal", canvas, 0, 0, 600, 60);
            l.deal.fillAmount = 0;
            l.handle = ui<Image>("handle", canvas, 0, -400, 150, 150);
        });
        press(screenPoint(level.handle));
        Host.Run(1);
        release();
        Assert.True(level.deal.fillAmount > 0.25f);
        Host.Run(1.5f);
        Assert.Equal(0, level.deal.fillAmount);
        press(screenPoint(level.handle));
        Host.Run(3.4f);
        solved(2);
    }

    [Fact]
    public void Level4TapTheOddTiles()
    {
        Button[] tiles = new Button[12];
        Level4 level = level<Level4>(3, l =>
        {
            l.grid = ui<GridLayoutGroup>("grid", canvas, 0, 0, 600, 900);
            l.grid.spacing = new Vector2(60, 75);
            for (int i = 1; i < 13; i++)
            {
                tiles[i - 1] = ui<Button>(i + "", l.grid.transform, 0, 0, 10, 10);
                ui<Text>("Text", tiles[i - 1].gameObject.AddComponent<Image>().transform, 0, 0, 50, 50);
            }
        });
        tiles[0].onClick.Invoke();
        Assert.False(tiles[0].GetComponent<Image>().enabled);
        tiles[1].onClick.Invoke();
        Assert.True(tiles[0].GetComponent<Image>().enabled);
        foreach (int tile in new[] { 1, 3, 5, 7, 11 })
            tiles[tile - 1].onClick.Invoke();
        Host.Run(0.5f);
        Assert.False(tiles[1].GetComponent<Image>().enabled);
        Assert.Equal("Level4", loaded.Last());
        Host.Run(0.6f);
        solved(3);
    }

    [Fact]
    public void Level5SwipeFastEnough()
    {
        Level5 level = level<Level5>(4, l =>
        {
            l.move = new[] { ui<Image>("move", canvas, 0, 0, 720, 400) };
            l.moveBak = new[] { ui<Image>("moveBak", canvas, 0, 0, 720, 400) };
            l.speedTxt = ui<Text>("speed", canvas, 0, 500, 200, 80);
        });
        for (int swipe = 0; swipe < 3 && loaded.Last() == "Level5"; swipe++)
            drag(new Vector2(360, 100), new Vector2(360, 1060), 12);
        Assert.Equal("Level5", loaded.Last());
        Assert.True(int.Parse(level.speedTxt.text) >= 15);
        Host.Run(1);
        solved(4);
    }

    [Fact]
    public void Level6SpinTheSprite()
    {
        Level6 level = null;
        Stage.level(5, () =>
        {
            level = obj<Level6>("Level6", 0, 0);
            level.gameObject.AddComponent<SpriteRenderer>().size = new Vector2(4, 4);
            level.gameObject.AddComponent<Rigidbody2D>().gravityScale = 0;
            level.GetComponent<Rigidbody2D>().inertia = 0.5f;
        });
        circle(Vector2.zero, 1.5f, 0.75f, 6, level.gameObject);
        Assert.InRange(level.GetComponent<SpriteRenderer>().color.a, 0.1f, 0.9f);
        circle(Vector2.zero, 1.5f, 0.75f, 30, level.gameObject);
        solved(5);
    }

    [Fact]
    public void Level7DropTheBallIntoTheBox()
    {
        Level7 level = level<Level7>(6, l =>
        {
            l.box = obj<SpriteRenderer>("box", 0, 0).gameObject;
            l.box.GetComponent<SpriteRenderer>().size = new Vector2(2, 1);
            l.ball = obj<Rigidbody2D>("ball", -4.375f, 4).gameObject;
            l.ball.GetComponent<Rigidbody2D>().gravityScale = 0;
            l.ball.AddComponent<SpriteRenderer>().size = new Vector2(0.5f, 0.5f);
            l.handle1 = obj<Transform>("handle1", -4.375f, 5).gameObject;
            l.handle2 = obj<Transform>("handle2", -4.375f, 6).gameObject;
            l.shine = obj<Transform>("shine", 0, 0).gameObject;
            l.shine.SetActive(false);
            l.ground = obj<SpriteRenderer>("ground", 0, -6).gameObject;
        });
        Vector3 start = level.ball.transform.position;
        Bounds box = level.box.GetComponent<SpriteRenderer>().bounds;
        SpriteRenderer ball = level.ball.GetComponent<SpriteRenderer>();
        tap(level);
        until(() => level.ball.transform.position.y < box.center.y, 3);
        until(() => level.ball.transform.position.y > 3, 1);
        Assert.True(level.ball.transform.position.y > 3);
        Assert.Equal(start.x, level.ball.transform.position.x, 1);

        until(() => level.ball.transform.position.x >= box.center.x - 0.05f, 4);
        tap(level);
        until(() => Mathf.Abs(ball.bounds.center.y - box.center.y) < box.extents.y + ball.bounds.extents.y, 3);
        level.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D());
        Assert.True(level.shine.activeSelf);
        Host.Run(1.1f);
        solved(6);
    }
}
