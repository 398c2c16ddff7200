/*
 * Each test plays one level by building a minimal scene through Stage.level or Stage.start, then
 * drives it by setting Input fields and calling the helpers that press, drag or move. Host.Frame
 * advances one frame and Host.Run advances a span of seconds, which lets timed effects finish.
 * After these inputs a test checks intermediate state and then usually calls solved. The level
 * index passed to Stage is zero-based, so Level16 is index 15. Input.touches and
 * Input.mousePosition are static, so a test that sets them clears or resets them before it
 * finishes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Scenes;
using static Stage;

public class LevelTests2
{
    /// <summary>
    /// Builds a square Image of the given side on the shared canvas and returns its GameObject, for
    /// scene parts a level keeps as plain objects.
    /// </summary>
    static GameObject image(string name, float x, float y, float size = 100)
    {
        return ui<Image>(name, canvas, x, y, size, size).gameObject;
    }

    static Image[] row(string name, int count)
    {
        // Each Image is 10 by 10 at the canvas centre and is named name plus its index, so
        // row("bg", 3) gives bg0, bg1 and bg2.
        return Enumerable.Range(0, count).Select(i => ui<Image>(name + i, canvas, 0, 0, 10, 10)).ToArray();
    }

    /// <summary>
    /// The eight piano keys of Level17's scene.
    /// </summary>
    static Image[] keys()
    {
        Image[] keys = row("key", 8);
        // Each key gets a Level17_item, which this file's down helper reaches through its
        // IPointerDownHandler.
        Array.ForEach(keys, key => key.gameObject.AddComponent<Level17_item>());
        return keys;
    }

    static void down(Component handler)
    {
        // Calls OnPointerDown on the first IPointerDownHandler found on the handler's GameObject,
        // with a fresh PointerEventData and no position.
        handler.GetComponent<IPointerDownHandler>().OnPointerDown(new PointerEventData());
    }

    [Fact]
    public void Level16PanWithTwoFingersThenSwitchOn()
    {
        // Passing true to SetParent below keeps "top" at its world position while it becomes a
        // child of the light.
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
        // Two fingers move together 30 px a frame along x for 20 frames, so each finger travels
        // 570 px in all.
        for (int i = 0; i < 20; i++)
        {
            Input.touches = new[] { new Touch { position = new Vector2(100 + 30 * i, 600), phase = TouchPhase.Moved },
                new Touch { position = new Vector2(200 + 30 * i, 700), phase = TouchPhase.Moved } };
            Host.Frame();
        }
        // An empty touch array stops the pan, so later frames see no fingers.
        Input.touches = new Touch[0];
        // Background and desk are expected to end at different x positions after the same pan.
        Assert.Equal(3.6f, level.bg.transform.position.x, 3);
        Assert.Equal(3.96f, level.desk.transform.position.x, 3);
        level.turnOn();
        // After 1.4 s the scene is still Level16 and the background has darkened to a blue of 0.5
        // or less. Only 0.2 s more leads to the next level.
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
            l.bg = row("bg", 7);
            l.handle = keys();
        });
        AudioSource notes = level.GetComponent<AudioSource>();
        Host.Run(5.6f);
        // Each clip's note is the last segment of its '/'-separated name, so the opening play is
        // the seven-note tune.
        Assert.Equal("1 1 5 5 6 6 5", string.Join(" ", notes.played.Select(c => c.name.Split('/').Last())));
        Assert.Equal(0.3f, Stage.music.volume);
        // Key 1 does not match the tune's first note. After a further 5.6 s the test expects 15
        // clips in all, against 7 after the first play.
        down(level.handle[1]);
        Host.Run(5.6f);
        Assert.Equal(15, notes.played.Count);
        // Each key index is the tune's note minus one, so note 5 is pressed as key 4.
        foreach (int key in new[] { 0, 0, 4, 4, 5, 5, 4 })
            down(level.handle[key]);
        Host.Run(1.6f);
        solved(16);
        // The music volume, lowered to 0.3 during play, is expected back at 1 once the level is
        // solved.
        Assert.Equal(1, Stage.music.volume);
    }

    [Fact]
    public void Level18DropTheTargetInTheZone()
    {
        Level18 level = level<Level18>(17, l =>
        {
            // The zone is the only movable entry and sits 600 px above the target.
            l.movable = new[] { ui<Text>("zone", canvas, 0, 300, 300, 200) };
            l.target = ui<Text>("target", canvas, 0, -300, 100, 100);
        });
        Vector2 target = screenPoint(level.target);
        // A 200 px drag falls short of the zone, and the target is expected back at its start
        // point.
        drag(target, target + new Vector2(0, 200), 5);
        Assert.Equal(target, screenPoint(level.target));
        // A 650 px drag carries the target past the zone's centre.
        drag(target, target + new Vector2(0, 650), 5);
        solved(17);
    }

    [Fact]
    public void Level19PressTenTimes()
    {
        Level19 level = level<Level19>(18, l =>
        {
            l.items = row("item", 10).ToList();
            l.right = ui<DotButton>("right", canvas, 200, -500, 100, 100);
        });
        // Ten presses of right are expected to turn the last item yellow at once, while the solve
        // waits for the next frame.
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
            l.items = row("item", 10).ToList();
            l.items.ForEach(item => item.color = Color.black);
            l.left = ui<DotButton>("left", canvas, -200, -500, 100, 100);
            l.right = ui<DotButton>("right", canvas, 200, -500, 100, 100);
            l.cover = ui<Image>("cover", canvas, 0, 0, 720, 128);
        });
        // A press of left and 0.25 s are expected to move the cover to a world y of 1.28.
        down(level.left);
        Host.Run(0.25f);
        Assert.Equal(1.28f, level.cover.transform.position.y, 3);
        down(level.right);
        Host.Run(0.25f);
        // In each round a left and a right are expected to turn item (3 + i) % 10 yellow. An extra
        // right then follows. With i = 0 that is item 3, and with i = 7 it wraps to item 0.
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
        // Piece i starts at slot i plus offsets[i], so piece 1 starts at (350, 0), 100 px right of
        // its slot.
        Vector2[] slots = { new Vector2(0, 300), new Vector2(250, 0), new Vector2(0, -300), new Vector2(-250, 0) };
        Vector2[] offsets = { new Vector2(50, 50), new Vector2(100, 0), new Vector2(0, -100), new Vector2(-100, 50) };
        Level20 level = level<Level20>(19, l =>
        {
            l.black = slots.Select((s, i) => ui<Image>("black" + i, canvas, s.x, s.y, 100, 100)).ToArray();
            l.movable = slots.Select((s, i) => ui<Image>("piece" + i, canvas, s.x + offsets[i].x, s.y + offsets[i].y, 100, 100)).ToArray();
        });
        Vector3 piece0 = level.movable[0].transform.position;
        // Pieces are dropped in the order 1, 3, 2, 0. Each drop must land exactly on its slot, and
        // from the first drop on piece 0 is expected to have left its start.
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
            // With no gravity and a drag of 1, the ball slows and stops within the 2 s runs.
            l.ball.GetComponent<Rigidbody2D>().gravityScale = 0;
            l.ball.GetComponent<Rigidbody2D>().drag = 1;
            l.line = obj<LineRenderer>("line", 0, 0);
        });
        Vector2 ball = screenPoint(level.ball.transform);
        // A 50 px pull is expected to leave the ball at rest between y -1.9 and 0, short of dest
        // at y 4. The later 300 px pull solves the level.
        drag(ball, ball - new Vector2(0, 50), 5);
        Host.Run(2);
        Assert.Equal(Vector2.zero, level.ball.GetComponent<Rigidbody2D>().velocity);
        Assert.InRange(level.ball.transform.position.y, -1.9f, 0);
        ball = screenPoint(level.ball.transform);
        drag(ball, ball - new Vector2(0, 300), 5);
        Host.Run(2);
        solved(20);
    }

    [Fact]
    public void Level22TurnTheHandlesToZeroInRange()
    {
        Level22 level = level<Level22>(21, l =>
        {
            // The three handles at y 3, 0 and -3 are frozen in position, so they can only rotate,
            // and angular drag damps their spin.
            l.Handlers = new[] { 3f, 0f, -3f }.Select(y => obj<Rigidbody2D>("handle", 0, y)).Select(body =>
            {
                body.gravityScale = 0;
                body.angularDrag = 10;
                body.constraints = RigidbodyConstraints2D.FreezePosition;
                return body.gameObject;
            }).ToArray();
            l.progressLeft = ui<Image>("progressLeft", canvas, -200, 500, 100, 20);
            l.progressRight = ui<Image>("progressRight", canvas, 200, 500, 100, 20);
            l.numLeft = ui<Text>("numLeft", canvas, -200, 550, 100, 40);
            l.NumRight = ui<Text>("numRight", canvas, 200, 550, 100, 40);
        });
        // The cursor circles the handle at radius 1.5 world units, going -0.2 rad a frame. World
        // points map to screen at 100 px a unit plus (360, 640). The loop stops when numLeft shows
        // the wanted text, or after 900 frames.
        Action<int, string> turn = (handle, left) =>
        {
            Vector2 centre = level.Handlers[handle].transform.position;
            for (int i = 0; i < 900 && level.numLeft.text != left; i++)
            {
                Vector2 p = centre + new Vector2(MathF.Cos(-0.2f * i), MathF.Sin(-0.2f * i)) * 1.5f;
                Input.mousePosition = new Vector2(p.x * 100 + 360, p.y * 100 + 640);
                Input.SetMouseButton(true);
                Host.Frame();
            }
            release();
            Host.Frame();
        };
        // After being turned to -29 and left for 2 s, handle 1 is expected back at 0 degrees, with
        // numLeft at -28.
        turn(1, "-29");
        Host.Run(2);
        Assert.Equal(0, level.Handlers[1].transform.eulerAngles.z);
        Assert.Equal("-28", level.numLeft.text);
        // Turning the handles in this order is expected to bring both readouts to 0.
        turn(0, "-16");
        turn(1, "-20");
        turn(2, "0");
        Assert.Equal("0", level.NumRight.text);
        solved(21);
    }

    [Fact]
    public void Level23DragATargetIntoTheZone()
    {
        Level23 level = null;
        // Stage.level is used here instead of level<T>, so Level23 sits in the world, outside the
        // canvas, and the canvas is made first.
        Stage.level(22, () =>
        {
            newCanvas();
            level = obj<Level23>("Level23", 0, 0);
            image("zone", 200, 0);
            level.target1 = ui<Image>("target1", canvas, -200, -300, 100, 100);
            level.target2 = ui<Image>("target2", canvas, 0, -300, 100, 100);
            image("decoy", 200, -300);
        });
        // (560, 340) is the decoy's canvas point (200, -300) under the 360/640 centre offset.
        // Dragging it is expected to leave it in place.
        Vector2 decoy = new Vector2(560, 340);
        drag(decoy, decoy + new Vector2(-50, 300), 5);
        Assert.Equal(decoy, screenPoint(canvas.Find("decoy")));
        Vector2 target = screenPoint(level.target1);
        // target1 moves from (-200, -300) to (150, 0), which is near the zone at (200, 0).
        drag(target, target + new Vector2(350, 300), 5);
        solved(22);
    }

    [Fact]
    public void Level24StopItUprightThenStretchItToTheCorners()
    {
        Level24 level = level<Level24>(23, l =>
        {
            l.rect = ui<Image>("rect", canvas, 0, 0, 300, 400);
            l.rect.transform.Rotate(0, 0, 45);
            l.dots = new[] { new Vector2(-150, 200), new Vector2(150, 200), new Vector2(150, -200), new Vector2(-150, -200) }
                .Select((d, i) => image("dot" + i, d.x, d.y, 60)).ToArray();
            // The four corner dots begin hidden, and they appear once the rect stops upright.
            Array.ForEach(l.dots, dot => dot.SetActive(false));
        });
        Vector2 free = new Vector2(360, 200);
        // A drag of one frame from a point to itself works as a tap on the free point.
        drag(free, free, 1);
        Host.Run(0.1f);
        drag(free, free, 1);
        Assert.False(level.dots[0].activeSelf);
        drag(free, free, 1);
        // Frames run for up to 2 s until the rect's angle reaches 88 degrees. The next tap is
        // expected to stop it at exactly 0 and show the dots.
        until(() => level.rect.transform.eulerAngles.z >= 88, 2);
        drag(free, free, 1);
        Assert.True(level.dots[0].activeSelf);
        Assert.Equal(0, level.rect.transform.eulerAngles.z);
        // Dot 0 is dragged to the screen's top-left corner and dot 2 to its bottom-right corner.
        drag(screenPoint(level.dots[0].transform), new Vector2(0, 1280), 10);
        drag(screenPoint(level.dots[2].transform), new Vector2(720, 0), 10);
        solved(23);
    }

    [Fact]
    public void Level25PairEachTopWithItsBottom()
    {
        Button[] top = new Button[12], bottom = new Button[12];
        level<Level25>(24, l =>
        {
            for (int i = 0; i < 12; i++)
            {
                // Buttons run from x -275 to 275 in steps of 50. Their names count from 1, so
                // top[0] is "top1".
                top[i] = ui<Button>("top" + (i + 1), canvas, i * 50 - 275, 300, 40, 40);
                bottom[i] = ui<Button>("bottom" + (i + 1), canvas, i * 50 - 275, -300, 40, 40);
                top[i].gameObject.AddComponent<Image>();
                bottom[i].gameObject.AddComponent<Image>();
            }
        });
        // Clicks are sent only after a 2.5 s wait. A lone top click is expected to turn it white,
        // and a mismatched bottom click to hide top[11].
        Host.Run(2.5f);
        top[0].onClick.Invoke();
        Assert.Equal(Color.white, top[0].GetComponent<Image>().color);
        bottom[1].onClick.Invoke();
        Assert.False(top[11].gameObject.activeSelf);
        Host.Run(2.5f);
        // Clicking each bottom and then its matching top pairs all twelve buttons.
        for (int i = 0; i < 12; i++)
        {
            bottom[i].onClick.Invoke();
            top[i].onClick.Invoke();
        }
        Host.Frame();
        solved(24);
    }

    [Fact]
    public void Level26TapTheNearestEachTime()
    {
        Button[] buttons = new Button[12];
        Sprite plain = new Sprite();
        Level26 level = level<Level26>(25, l =>
        {
            for (int i = 0; i < 12; i++)
            {
                // A button's y grows as 5·i², so button "12" sits at (275, 605). Each button
                // starts with the shared plain sprite.
                buttons[i] = ui<Button>(i + 1 + "", canvas, i * 50 - 275, i * i * 5, 40, 40);
                buttons[i].gameObject.AddComponent<Image>().overrideSprite = plain;
            }
            l.success = new Sprite();
        });
        // Tapping button 3 after button 1 skips button 2, and the test expects button 1's sprite
        // back to plain.
        buttons[0].onClick.Invoke();
        buttons[2].onClick.Invoke();
        Assert.Same(plain, buttons[0].GetComponent<Image>().overrideSprite);
        foreach (Button button in buttons)
            button.onClick.Invoke();
        Host.Frame();
        solved(25);
    }

    [Fact]
    public void Level27HoldThePhoneUpsideDown()
    {
        Level27 level = level<Level27>(26, l => l.gameObject.AddComponent<Image>().fillAmount = 0.1f);
        Image image = level.GetComponent<Image>();
        // Upward acceleration for 1 s is expected to raise the fill from 0.1 into the range 0.3 to
        // 0.5. Downward acceleration resets it to 0.1, and 3.1 s upright solves the level.
        Input.acceleration = new Vector3(0, 1, 0);
        Host.Run(1);
        Assert.InRange(image.fillAmount, 0.3f, 0.5f);
        Input.acceleration = new Vector3(0, -1, 0);
        Host.Run(2);
        Assert.Equal(0.1f, image.fillAmount);
        Input.acceleration = new Vector3(0, 1, 0);
        Host.Run(3.1f);
        solved(26);
    }

    [Fact]
    public void Level28ColourEveryCellOnce()
    {
        Level28 level = level<Level28>(27, l =>
        {
            // A grid layout lays out the 50 cells inside the 500 by 1000 panel.
            l.gameObject.AddComponent<GridLayoutGroup>();
            ((RectTransform)l.transform).sizeDelta = new Vector2(500, 1000);
            for (int i = 0; i < 50; i++)
                ui<Image>("cell" + i, l.transform, 0, 0, 10, 10);
            l.mark = ui<Image>("mark", canvas, 0, 0, 10, 10);
        });
        Image first = level.transform.GetChild(12).GetComponent<Image>();
        Action<Vector2[]> stroke = steps =>
        {
            // Every stroke starts pressed at (600, 640) and moves 110 px for each unit step.
            Vector2 p = new Vector2(600, 640);
            press(p);
            foreach (Vector2 step in steps)
                moveTo(p += step * 110);
            release();
        };
        Vector2 right = new Vector2(1, 0);
        tap(first);
        stroke(new[] { right });
        // A move one step right is expected to place the mark on cell 13.
        Assert.Equal(level.transform.GetChild(13).position, level.mark.transform.position);
        // Stepping back left is expected to undo the path: the first cell turns black again and
        // the mark hides.
        stroke(new[] { new Vector2(-1, 0) });
        Assert.Equal(Color.black, first.color);
        Assert.False(level.mark.gameObject.activeSelf);
        tap(first);
        // Each of ten rows takes four steps right and then one step down, except for the last row.
        for (int row = 0; row < 10; row++)
            stroke(new[] { right, right, right, right, new Vector2(0, row < 9 ? -1 : 0) });
        solved(27);
    }

    [Fact]
    public void Level29FlickItOffTheScreen()
    {
        Level29 level = null;
        Stage.level(28, () =>
        {
            level = obj<Level29>("Level29", 0, -2);
            level.gameObject.AddComponent<Rigidbody2D>().gravityScale = 0;
            level.gameObject.AddComponent<SpriteRenderer>();
        });
        Vector2 p = screenPoint(level);
        // A slow 300 px drag over 30 frames is not expected to solve, and the object returns to
        // its start. A 2-frame flick solves it, and a rotation w of 1 shows it is unrotated.
        drag(p, p + new Vector2(300, 0), 30);
        Host.Run(1);
        Assert.Equal("Level29", loaded.Last());
        Assert.Equal(p, screenPoint(level));
        drag(p, p + new Vector2(300, 0), 2);
        Host.Run(1);
        Assert.Equal(1, level.transform.rotation.w, 3);
        solved(28);
    }

    [Fact]
    public void Level30DrawEveryLineOnce()
    {
        Level30_dot[] dots = new Level30_dot[3];
        GameObject[] lines = new GameObject[3];
        level<Level30>(29, l =>
        {
            Transform lineParent = image("line", 0, 400).transform, dotParent = image("dot", 0, 0).transform;
            ui<Image>("image", image("error", 0, -400).transform, 0, 0, 60, 60).transform.SetParent(image("e1", 0, -400).transform, false);
            canvas.Find("e1").SetParent(canvas.Find("error"), false);
            for (int i = 0; i < 3; i++)
            {
                lines[i] = ui<Image>("line" + (i + 1), lineParent, 0, 0, 10, 10).gameObject;
                dots[i] = ui<Level30_dot>("dot" + (i + 1), dotParent, i * 200 - 200, 0, 60, 60);
                ui<Image>("image", dots[i].transform, 0, 0, 60, 60);
            }
            for (int i = 0; i < 3; i++)
                dots[i].dotInfos = new List<Level30_dot.DotInfo> {
                    new Level30_dot.DotInfo { dot = dots[(i + 1) % 3], lines = new List<GameObject> { lines[i] } },
                    new Level30_dot.DotInfo { dot = dots[(i + 2) % 3], lines = new List<GameObject> { lines[(i + 2) % 3] } } };
            l.successSp = new Sprite();
        });
        Action<int> enter = i => dots[i].OnPointerEnter(new PointerEventData());
        foreach (int i in new[] { 0, 1, 0 })
            enter(i);
        Assert.False(lines[0].activeSelf);
        foreach (int i in new[] { 0, 1, 2, 0 })
            enter(i);
        Assert.True(lines.All(line => line.activeSelf));
        Host.Run(0.2f);
        solved(29);
    }

    [Fact]
    public void Level_bak1RepeatSixRandomNotes()
    {
        Level_bak1 level = level<Level_bak1>(16, l =>
        {
            l.bg = row("bg", 6);
            l.handle = keys();
        });
        AudioSource notes = level.GetComponent<AudioSource>();
        // The last played clip's name ends in a 1-based note number, so a clip ending in "3" maps
        // to key 2.
        Func<int> heard = () => int.Parse(notes.played.Last().name.Split('/').Last()) - 1;
        Host.Run(2.6f);
        down(level.handle[heard()]);
        down(level.handle[heard()]);
        Assert.Equal(new Color(1, 1, 0), level.bg[0].color);
        Assert.Equal(Color.black, level.bg[1].color);
        Host.Run(2.6f);
        // (heard() + 1) % 8 is always a wrong key, since note 8 gives key 0. The wrong key is
        // expected to clear bg[0].
        down(level.handle[(heard() + 1) % 8]);
        Assert.Equal(Color.black, level.bg[0].color);
        // Six more rounds of listening and pressing the heard key finish the level.
        for (int k = 0; k < 6; k++)
        {
            Host.Run(2.6f);
            down(level.handle[heard()]);
        }
        Host.Frame();
        solved(16);
    }

    [Fact]
    public void EndScreenFadesInInOrderAndRunsTheRedSequenceOnce()
    {
        ToBeContiue end = null;
        // Stage.start is used here instead of Stage.level, and the scene is loaded directly, so
        // the end screen needs two frames to start.
        start("ToBeContiue", () =>
        {
            end = ui<ToBeContiue>("ToBeContiue", newCanvas(), 0, 0, 720, 1280);
            end.animationObj = new List<GameObject> { ui<Text>("a", canvas, 0, 400, 300, 60).gameObject, image("b", 0, 200),
                ui<Text>("c", canvas, 0, 0, 300, 60).gameObject, image("d", 0, -200), ui<Text>("e", canvas, 0, -400, 300, 60).gameObject };
            ui<Text>("note", end.animationObj[2].transform, 0, -50, 300, 40);
            end.red = ui<Text>("red", canvas, 0, -100, 300, 60).gameObject;
            end.fb = ui<Text>("fb", canvas, 0, -500, 300, 60);
        });
        // Stage.start resets the language to English, so the language is changed after start and
        // before the load.
        Application.systemLanguage = SystemLanguage.ChineseSimplified;
        SceneManager.LoadScene("ToBeContiue");
        Host.Frame();
        Host.Frame();
        List<GameObject> objects = end.animationObj;
        Assert.StartsWith("http://weibo", end.fb.text);
        Assert.True(objects[0].activeSelf);
        Assert.False(objects[1].activeSelf || end.red.activeSelf);
        // By the time red appears, object 2 is expected to be shown and object 3 not yet.
        until(() => end.red.activeSelf, 5);
        Assert.True(objects[2].activeSelf);
        Assert.False(objects[3].activeSelf);
        float y = objects[2].transform.position.y;
        until(() => objects[3].activeSelf, 5);
        Assert.True(objects[1].GetComponent<Image>().color.a <= 0);
        // Between those points, object 2 rises 5 world units and object 1 fades fully out.
        Assert.Equal(y + 5, objects[2].transform.position.y, 3);
        Vector3 red = end.red.transform.position;
        Host.Run(3);
        Assert.True(objects[4].GetComponent<Text>().color.a >= 1);
        // Red's position does not change over the final 3 s, while the last object fades fully in.
        Assert.Equal(red, end.red.transform.position);
    }
}
