/*
 * Runs the home screen through real scene loads. openHome registers a builder for "Home" with
 * Stage, stores the current and best level through Data, requests the load and runs two host
 * frames. Each test then checks the Home that the builder made: the label, shortcut and arrows on
 * entry, stepping by tap and by hold, the play button, and the promotion image.
 */
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class HomeTests
{
    Home home;

    void openHome(int current, int best)
    {
        Stage.start("Home", () => home = Scenes.home());
        Data.setLevelCurrent(current);
        Data.setLevelBest(best);
        SceneManager.LoadScene("Home");
        Host.Frame();
        Host.Frame();
    }

    [Fact]
    public void HomeShowsTheCurrentLevelAndPlaysMusic()
    {
        // current is zero-based, so 0 shows "1" and the level1 shortcut. Left is off at the first
        // level, and right is on because best 2 lies above it.
        openHome(0, 2);
        Assert.Equal("1", home.level.text);
        Assert.Equal("Images/levelShortcut/level1", home.shortcut.sprite.name);
        Assert.False(home.left.interactable);
        Assert.True(home.right.interactable);
        Assert.True(Stage.music.isPlaying);
        Assert.Single(Umeng.Analytics.log, e => e == "start official");
        Assert.Single(TalkingDataGA.log, e => e == "start official");

        // With current equal to best the right arrow turns off, so best caps how far the player
        // can step.
        openHome(2, 2);
        Assert.Equal("3", home.level.text);
        Assert.Equal("Images/levelShortcut/level3", home.shortcut.sprite.name);
        Assert.True(home.left.interactable);
        Assert.False(home.right.interactable);
    }

    [Fact]
    public void TapStepsOnceAndHoldRepeatsWithinBounds()
    {
        openHome(0, 3);
        Home_btn right = home.right.GetComponent<Home_btn>(), left = home.left.GetComponent<Home_btn>();
        int clicks = Stage.effects.played.Count;
        // Entering and leaving within 0.2 s steps one level, plays one click and hides the hand.
        right.OnPointerEnter(new PointerEventData());
        Host.Run(0.2f);
        right.OnPointerExit(new PointerEventData());
        Assert.Equal("2", home.level.text);
        Assert.Equal(clicks + 1, Stage.effects.played.Count);
        Assert.False(home.hand.gameObject.activeSelf);

        // Held 0.45 s it steps once more, to 3. Held a further second it stops at 4, one past best
        // index 3, with the right arrow disabled.
        right.OnPointerEnter(new PointerEventData());
        Host.Run(0.45f);
        Assert.Equal("3", home.level.text);
        Host.Run(1f);
        right.OnPointerExit(new PointerEventData());
        Assert.Equal("4", home.level.text);
        Assert.False(home.right.interactable);

        left.OnPointerEnter(new PointerEventData());
        Host.Run(1f);
        left.OnPointerExit(new PointerEventData());
        Assert.Equal("1", home.level.text);
    }

    [Fact]
    public void PlayLoadsTheLevelShowsBackAndReportsIt()
    {
        // With current 1 the play button loads Level2, and both analytics logs report level=2.
        openHome(1, 1);
        int clicks = Stage.effects.played.Count;
        GameObject.Find("play").GetComponent<Button>().onClick.Invoke();
        Host.Frame();
        Assert.Equal("Level2", Stage.loaded.Last());
        Assert.NotNull(GameObject.Find("Back"));
        Assert.Equal(clicks + 1, Stage.effects.played.Count);
        Assert.False(Stage.music.isPlaying);
        Assert.Equal("event 4 level=2", Umeng.Analytics.log.Last());
        Assert.Equal("event start level=2", TalkingDataGA.log.Last());
    }

    [Fact]
    public void PromotionShowsOnceARunAndNeverOnIPhone()
    {
        int published = 0;
        var loadedEvent = EventService.Instance.GetEvent<Messages.PROMOTION_LOADED>();
        loadedEvent.Subscribe(image => published++);
        // Before the platform is set to Android here, nothing is published and no Promotion is
        // shown. On Android one appears with a sprite, and after a second load published is 2 but
        // none is shown.
        openHome(0, 0);
        Assert.Equal(0, published);
        Assert.Null(Scenes.canvas.Find("Promotion"));

        Stage.start("Home", () => home = Scenes.home());
        Application.platform = RuntimePlatform.Android;
        SceneManager.LoadScene("Home");
        Host.Frame();
        Assert.NotNull(Scenes.canvas.Find("Promotion").GetComponent<Image>().sprite);

        SceneManager.LoadScene("Home");
        Host.Frame();
        Assert.Equal(2, published);
        Assert.Null(Scenes.canvas.Find("Promotion"));

        SceneManager.LoadScene("Level1");
        Host.Frame();
        // Reads the private listeners list of the event's base class: only the test's own
        // subscription remains after leaving Home.
        var listeners = (IList)loadedEvent.GetType().BaseType.GetField("listeners", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(loadedEvent);
        Assert.Single(listeners);
    }
}
