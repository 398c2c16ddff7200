/*
 * Plays each level from start to solution. Stage.level or level<T> takes the zero-based level
 * index and a setup action that builds, with the ui and obj helpers, the objects the level reads.
 * The test then feeds input through drag, press, release, tap and circle while Host.Run and until
 * advance time. Most tests first check how the level reacts to wrong or incomplete input, then end
 * with solved on the same index. level14, cell and enter are internal so other tests can reuse the
 * Level14 scene.
 */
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
        // A 300-point downward drag fills the cover past 0.4. After a second with no input the
        // cover drains to 0 and the handle is back at its start; only the 700-point drag solves.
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
        // A 300-point drag down from (360, 1000) leaves move where it started; a 600-point drag
        // solves.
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
        // Holding one second fills deal past a quarter. After release it empties to 0 within 1.5
        // s, and an unbroken 3.4 s hold solves.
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
                // The tile named i is stored at tiles[i - 1], with a Text under its Image.
                tiles[i - 1] = ui<Button>(i + "", l.grid.transform, 0, 0, 10, 10);
                ui<Text>("Text", tiles[i - 1].gameObject.AddComponent<Image>().transform, 0, 0, 50, 50);
            }
        });
        // Tapping tile 1 hides its Image, and tapping tile 2 next shows tile 1 again.
        tiles[0].onClick.Invoke();
        Assert.False(tiles[0].GetComponent<Image>().enabled);
        tiles[1].onClick.Invoke();
        Assert.True(tiles[0].GetComponent<Image>().enabled);
        // Taps tiles 1, 3, 5, 7 and 11. Half a second later tile 2's Image is disabled while
        // Level4 is still loaded, and 0.6 s more solves it.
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
        // Swipes 960 points upward at most three times, stopping early if a scene loads. Level5
        // must still be loaded with a speed of at least 15, and it is solved one second later.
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
            level.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePosition;
        });
        // With 6 as the fourth circle argument the sprite, free only to turn, is part faded, with
        // alpha between 0.1 and 0.9. A run with 30 solves.
        circle(Vector2.zero, 1.5f, 0.75f, 6, level.gameObject);
        Assert.InRange(level.GetComponent<SpriteRenderer>().color.a, 0.1f, 0.9f);
        circle(Vector2.zero, 1.5f, 0.75f, 30, level.gameObject);
        solved(5);
    }

    [Fact]
    public void Level7DropTheBallIntoTheBox()
    {
        Level7 level = null;
        Stage.level(6, () =>
        {
            SpriteRenderer box = obj<SpriteRenderer>("box", 0, 0);
            box.size = new Vector2(2, 1);
            level = box.gameObject.AddComponent<Level7>();
            level.box = box.gameObject;
            level.ball = obj<Rigidbody2D>("ball", -4.375f, 4).gameObject;
            level.ball.GetComponent<Rigidbody2D>().gravityScale = 0;
            level.ball.AddComponent<SpriteRenderer>().size = new Vector2(0.5f, 0.5f);
            level.handle1 = obj<Transform>("handle1", -4.375f, 5).gameObject;
            level.handle2 = obj<Transform>("handle2", -4.375f, 6).gameObject;
            level.shine = obj<Transform>("shine", 0, 0).gameObject;
            level.shine.SetActive(false);
            level.ground = obj<SpriteRenderer>("ground", 0, -6).gameObject;
        });
        Bounds box = level.box.GetComponent<SpriteRenderer>().bounds;
        SpriteRenderer ball = level.ball.GetComponent<SpriteRenderer>();
        Rigidbody2D body = level.ball.GetComponent<Rigidbody2D>();
        System.Func<Vector3> gap = () => ball.bounds.center - box.center;
        // The box is 2 by 1 at the origin and the ball 0.5 wide, so reach is (1.25, 0.75). The two
        // overlap while |gap.x| < 1.25 and |gap.y| < 0.75.
        Vector3 reach = ball.bounds.extents + box.extents;
        // After the first tap the test waits up to 3 s for the ball to drop below the box's centre
        // height. It then expects the ball back above y = 3, with x between -4.375 and -4.
        tap(level);
        until(() => level.ball.transform.position.y < box.center.y, 3);
        until(() => level.ball.transform.position.y > 3, 1);
        Assert.True(level.ball.transform.position.y > 3);
        Assert.InRange(level.ball.transform.position.x, -4.375f, -4f);

        // The player aims: the ball keeps its sideways speed while it falls onto the box's top.
        System.Func<float> landing = () => level.ball.transform.position.x + body.velocity.x
            * System.MathF.Sqrt(2 * (gap().y - reach.y) / 9.81f);
        // landing uses t = sqrt(2h / 9.81) with h = gap().y - reach.y; for example h = 4.905 gives
        // t = 1 s, so landing is x + velocity.x. Once the ball is lower than that, the root is NaN
        // and the comparison stays false.
        until(() => landing() <= box.center.x, 4);
        tap(level);
        until(() => Mathf.Abs(gap().y) < reach.y, 3);
        Assert.True(Mathf.Abs(gap().x) < reach.x && Mathf.Abs(gap().y) < reach.y);
        // The collision is delivered directly with SendMessage, after which shine must be active;
        // 1.1 s later the level is solved.
        level.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D());
        Assert.True(level.shine.activeSelf);
        Host.Run(1.1f);
        solved(6);
    }

    [Fact]
    public void Level8SpinBothWheels()
    {
        Level8 level = level<Level8>(7, l =>
        {
            l.left = obj<SpriteRenderer>("left", -1, 0).gameObject;
            l.right = obj<SpriteRenderer>("right", 1, 0).gameObject;
            foreach (GameObject wheel in new[] { l.left, l.right })
            {
                wheel.GetComponent<SpriteRenderer>().size = new Vector2(2, 2);
                wheel.AddComponent<Rigidbody2D>().gravityScale = 0;
                wheel.GetComponent<Rigidbody2D>().inertia = 0.1f;
                wheel.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePosition;
            }
            l.cover_left = ui<Image>("cover_left", canvas, -180, 300, 100, 100);
            l.cover_right = ui<Image>("cover_right", canvas, 180, 300, 100, 100);
        });
        // With 3 as the count, cover_left gains some fill and loses over half of it in 2 idle
        // seconds. With 30 it reaches exactly 1, and the same on the right side solves.
        circle(new Vector2(-1.8f, 0), 1.2f, 0.9f, 3);
        float fill = level.cover_left.fillAmount;
        Host.Run(2);
        Assert.True(level.cover_left.fillAmount < fill / 2);
        circle(new Vector2(-1.8f, 0), 1.2f, 0.9f, 30);
        Assert.Equal(1, level.cover_left.fillAmount);
        circle(new Vector2(1.8f, 0), 1.2f, 0.9f, 30);
        solved(7);
    }

    [Fact]
    public void Level9PressLeftAndRightWhileAnItemIsLit()
    {
        Color yellow = new Color(1, 1, 0);
        Color[] colors = { new Color(0, 0, 0.2f), new Color(0, 0, 0.4f), new Color(0, 0, 0.6f) };
        Level9 level = level<Level9>(8, l =>
        {
            l.items = colors.Select((c, i) => ui<Image>("item" + i, canvas, 0, 200 * i, 100, 100)).ToList();
            l.items.ForEach(item => item.color = colors[l.items.IndexOf(item)]);
            l.left = ui<DotButton>("left", canvas, -200, -500, 100, 100);
            l.right = ui<DotButton>("right", canvas, 200, -500, 100, 100);
        });
        var answered = new System.Collections.Generic.List<Image>();
        // Gives the first yellow item not yet answered, so an item still yellow after its answer
        // is skipped.
        System.Func<Image> lit = () => level.items.FirstOrDefault(i => i.color == yellow && !answered.Contains(i));
        System.Action<DotButton> down = button => button.OnPointerDown(new PointerEventData());

        // The first lit item gets left then right. The next lit item gets no press and returns to
        // its own shade within 2 s.
        until(() => lit() != null, 3);
        answered.Add(lit());
        down(level.left);
        down(level.right);
        until(() => lit() != null, 3);
        Image missed = lit();
        until(() => missed.color != yellow, 2);
        Assert.Equal(colors[level.items.IndexOf(missed)], missed.color);

        until(() => lit() != null, 3);
        // After two left presses on the next lit item, the first answered item must show its own
        // shade.
        down(level.left);
        down(level.left);
        Assert.Equal(colors[level.items.IndexOf(answered[0])], answered[0].color);

        answered.Clear();
        until(() => lit() != null, 3);
        // Left, right, left on one lit item turns it from yellow within a second. Three more
        // items, each given left then right with Level9 still loaded, solve the level 1.1 s later.
        Image again = lit();
        down(level.left);
        down(level.right);
        down(level.left);
        until(() => again.color != yellow, 1);
        for (int k = 0; k < 3; k++)
        {
            until(() => lit() != null, 3);
            Assert.Equal("Level9", loaded.Last());
            answered.Add(lit());
            down(level.left);
            down(level.right);
        }
        Host.Run(1.1f);
        solved(8);
    }

    [Fact]
    public void Level10ReleaseInEachWindowThenHold()
    {
        Level10 level = level<Level10>(9, l => { });
        // Presses, waits up to 5 s until the scale reaches the given value, then releases.
        System.Action<float> hold = scale =>
        {
            level.OnPointerDown(new PointerEventData());
            until(() => level.transform.localScale.x >= scale, 5);
            level.OnPointerUp(new PointerEventData());
        };
        // Released at 1.2, the object shrinks back to exactly one. Held past 1.75, it falls to 1.6
        // or below while still held and returns to one after release. Releases at 1.6, 2.2, 2.8,
        // 3.4 and 4 then solve it.
        hold(1.2f);
        until(() => level.transform.localScale.x <= 1, 1);
        Assert.Equal(Vector3.one, level.transform.localScale);
        level.OnPointerDown(new PointerEventData());
        until(() => level.transform.localScale.x > 1.75f, 5);
        until(() => level.transform.localScale.x <= 1.6f, 1);
        level.OnPointerUp(new PointerEventData());
        until(() => level.transform.localScale.x <= 1, 1);
        foreach (float scale in new[] { 1.6f, 2.2f, 2.8f, 3.4f, 4f })
            hold(scale);
        solved(9);
    }

    [Fact]
    public void Level11MixPaletteEntryTwoOnBothSides()
    {
        Image button1 = null, button2 = null;
        Level11 level = level<Level11>(10, l =>
        {
            l.gameObject.AddComponent<Image>();
            l.image1 = ui<Image>("image1", canvas, -200, 0, 200, 200);
            l.image2 = ui<Image>("image2", canvas, 200, 0, 200, 200);
            button1 = ui<Image>("button1", canvas, -200, -400, 100, 100);
            button2 = ui<Image>("button2", canvas, 200, -400, 100, 100);
            l.color1 = new[] { new Color(1, 0, 0), new Color(0, 1, 0), new Color(0, 0, 1) };
            l.color2 = new[] { new Color(0, 1, 1), new Color(1, 0, 1), new Color(1, 1, 0) };
            l.on = new Sprite();
            l.off = new Sprite();
        });
        level.click1(button1);
        Assert.Same(level.off, button1.overrideSprite);
        // Each loop clicks until its image shows palette entry 2. The loops are capped at 100
        // clicks, so a level that never gets there fails the assertion instead of hanging.
        for (int i = 0; i < 100 && level.image1.color != level.color1[2]; i++)
            level.click1(button1);
        for (int i = 0; i < 100 && level.image2.color != level.color2[2]; i++)
            level.click2(button2);
        // The level's Image holds color1[2] + color2[2] = (0,0,1) + (1,1,0) = (1,1,1,2). Color
        // addition does not clamp, so alpha is 2.
        Assert.Equal(new Color(1, 1, 1, 2), level.GetComponent<Image>().color);
        Host.Frame();
        solved(10);
    }

    [Fact]
    public void Level12TapTheFlashedNumbers()
    {
        Level12 level = level<Level12>(11, l =>
        {
            l.gameObject.AddComponent<GridLayoutGroup>();
            for (int i = 0; i < 9; i++)
                ui<Image>("cell" + i, l.transform, 0, 0, 10, 10);
            l.shine = ui<Text>("shine", canvas, 0, 500, 100, 100);
        });
        System.Func<int, Image> cell = i => level.transform.Find("cell" + i).GetComponent<Image>();
        until(() => level.shine.gameObject.activeSelf, 1);
        // shine shows a one-based number, so "4" gives cell 3. Clicking that cell turns it yellow,
        // and a click on the next cell turns it black again; the modulo makes cell 8 wrap to 0.
        int n = int.Parse(level.shine.text) - 1;
        level.onClick(n);
        Assert.Equal(new Color(1, 1, 0), cell(n).color);
        level.onClick((n + 1) % 9);
        Assert.Equal(Color.black, cell(n).color);

        // Each round waits for shine to hide and reappear, clicks the shown cell and runs a frame.
        // There are at most 20 rounds, ending once another scene loads.
        for (int k = 0; k < 20 && loaded.Last() == "Level12"; k++)
        {
            until(() => !level.shine.gameObject.activeSelf, 2);
            until(() => level.shine.gameObject.activeSelf, 2);
            level.onClick(int.Parse(level.shine.text) - 1);
            Host.Frame();
        }
        solved(11);
    }

    [Fact]
    public void Level13TapTheSequence()
    {
        Level13 level = level<Level13>(12, l => l.gameObject.AddComponent<Image>());
        // This sequence has one extra 5 compared with the one below, and 1.5 s after it the
        // level's Image is white.
        foreach (int i in new[] { 2, 5, 2, 8, 9, 10, 0, 6, 11 })
            level.click(i);
        Host.Run(1.5f);
        Assert.Equal(Color.white, level.GetComponent<Image>().color);
        // These eight taps leave the Image mid-fade after 0.5 s, with blue between 0.3 and 0.7,
        // and solve the level 0.6 s later.
        foreach (int i in new[] { 2, 2, 8, 9, 10, 0, 6, 11 })
            level.click(i);
        Host.Run(0.5f);
        Assert.InRange(level.GetComponent<Image>().color.b, 0.3f, 0.7f);
        Host.Run(0.6f);
        solved(12);
    }

    /// <summary>
    /// Level14's scene, with the tips button that a level holds.
    /// </summary>
    internal static Level14 level14()
    {
        return level<Level14>(13, l =>
        {
            l.gameObject.AddComponent<GridLayoutGroup>();
            ((RectTransform)l.transform).sizeDelta = new Vector2(400, 500);
            for (int i = 0; i < 20; i++)
                ui<Image>("cell" + i, l.transform, 0, 0, 10, 10).color = Color.black;
            l.shineGO = ui<Image>("light", canvas, 0, 500, 100, 100).gameObject;
            tips(canvas);
        });
    }

    internal static Image cell(Level14 level, int i)
    {
        return level.transform.Find("cell" + i).GetComponent<Image>();
    }

    internal static void enter(Level14 level, int i)
    {
        cell(level, i).GetComponent<Level14_cell>().OnPointerEnter(new PointerEventData());
    }

    [Fact]
    public void Level14TraceEveryCellButSixWhileLit()
    {
        Level14 level = level14();
        // Entering cell 7 at once leaves it black. After one second the same entry turns it white,
        // and entering 2 next makes 7 black again.
        enter(level, 7);
        Assert.Equal(Color.black, cell(level, 7).color);
        Host.Run(1);
        enter(level, 7);
        Assert.Equal(Color.white, cell(level, 7).color);
        enter(level, 2);
        Assert.Equal(Color.black, cell(level, 7).color);
        // In this order the path covers each of the twenty cells except 6 exactly once, starting
        // again at 7.
        foreach (int i in new[] { 7, 3, 2, 1, 0, 4, 5, 9, 8, 12, 16, 17, 13, 14, 18, 19, 15, 11, 10 })
            enter(level, i);
        Host.Frame();
        solved(13);
    }

    [Fact]
    public void Level15FollowTheChainFromSix()
    {
        Button[] buttons = new Button[16];
        Sprite unlit = new Sprite();
        Level15 level = level<Level15>(14, l =>
        {
            for (int i = 0; i < 16; i++)
            {
                // Four rows of four: button i sits at x = i % 4 * 150 - 225, y = i / 4 * 150, so
                // button 6 is at (75, 150).
                buttons[i] = ui<Button>("button" + i, canvas, i % 4 * 150 - 225, i / 4 * 150, 120, 120);
                buttons[i].gameObject.AddComponent<Image>().sprite = unlit;
            }
            l.btns = buttons;
            l.successBg = new Sprite();
        });
        // Clicking 6 lights it with successBg, and clicking 5 next returns 6 to its own sprite.
        buttons[6].onClick.Invoke();
        Assert.Same(level.successBg, buttons[6].GetComponent<Image>().overrideSprite);
        buttons[5].onClick.Invoke();
        Assert.Same(unlit, buttons[6].GetComponent<Image>().overrideSprite);
        // Clicking all sixteen buttons in this order, starting at 6, solves the level.
        foreach (int i in new[] { 6, 2, 0, 4, 8, 11, 3, 7, 5, 1, 13, 12, 15, 14, 10, 9 })
            buttons[i].onClick.Invoke();
        Host.Frame();
        solved(14);
    }
}
