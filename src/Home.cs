/*
 * Drives the home screen's level picker: it starts from the current level index in Data, shows
 * that level's one-based number and a preview sprite, and lets the left and right buttons step the
 * index between 0 and Data.getLevelBest(). Awake wires each button's Home_btn onHold event to
 * leftClick or rightClick, so both taps and held presses step the level. On platforms other than
 * iPhone it subscribes to the promotion-loaded event in Awake and unsubscribes in OnDestroy.
 * loadLevel passes the chosen index to LevelLoadManager and reports the one-based level to two
 * analytics services.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Home : MonoBehaviour {


    public Button left;
    public Button right;

    public Image shortcut;
    public Image hand;

    public Text level;
    int levelIndex;

    /// <summary>
    /// Preview sprites keyed by zero-based level index, so browsing back and forth loads each
    /// sprite from Resources only once.
    /// </summary>
    Dictionary<int, Sprite> shortcutCache = new Dictionary<int, Sprite>();

    /// <summary>
    /// Static, so it outlives this component: once a promotion has been shown, later loads of the
    /// home scene in the same process skip it.
    /// </summary>
    static bool showPromotioned = false;

    
    void Awake()
    {

        Application.targetFrameRate = 60;

        ChannelManager.start();

        SoundManager.instance.playBgMusic(true);
        TipsContentManager.init();

        left.GetComponent<Home_btn>().onHold += () =>
        {
            leftClick();
        };

        right.GetComponent<Home_btn>().onHold += () =>
        {
            rightClick();
        };

        if (Application.platform != RuntimePlatform.IPhonePlayer)
        {
            EventService.Instance.GetEvent<Messages.PROMOTION_LOADED>().Subscribe(onPromotionLoaded);

           PromotionHttp.instance.getPromotion(true);
        }


    }

    void OnDestroy()
    {
        // Uses the same platform check as Awake, so it unsubscribes only where a subscription was
        // made.
        if (Application.platform != RuntimePlatform.IPhonePlayer)
            EventService.Instance.GetEvent<Messages.PROMOTION_LOADED>().Unsubscribe(onPromotionLoaded);
    }

    void onPromotionLoaded(PromotionHttp.PromotionImageInfo image)
    {

        if (!showPromotioned)
        {
            showPromotioned = true;

            PromotionHttp.instance.showFullScreen(GameObject.Find("Canvas").GetComponent<Transform>(), image.image, null);
        }
    }

	void Start () {
        Back.hide();

        // Indexes are zero-based here and shown plus one, so index 0 appears as "1".
        levelIndex = Data.getLevelCurrent();

        updateUI();

	}

    public void loadLevel()
    {
        LevelLoadManager.loadLevel(levelIndex);

        Back.show();



        SoundManager.instance.playClick();

        Dictionary<string, string> umengEvent = new Dictionary<string,string>();
        // Analytics receive the one-based number, e.g. index 4 is sent as "5".
        umengEvent.Add("level", (levelIndex + 1) + string.Empty);
        Umeng.Analytics.Event("4", umengEvent);

        Dictionary<string, object> talkingDataEvent = new Dictionary<string, object>();
        talkingDataEvent.Add("level", (levelIndex + 1));
        TalkingDataGA.OnEvent("start", talkingDataEvent);

        SoundManager.instance.playBgMusic(false);
    }
	

    void updateUI()
    {

        level.text = (levelIndex + 1) + string.Empty;

        shortcut.sprite = getShortCut();

        setButtonStatus();
    }

    void setButtonStatus()
    {
        left.interactable = levelIndex > 0;
        // Right is disabled once the index reaches Data.getLevelBest(), so browsing cannot go past
        // that level.
        right.interactable = levelIndex < Data.getLevelBest();
    }
  

    /// <summary>
    /// Loads "Images/levelShortcut/level" plus the one-based number, e.g. index 2 loads "level3". A
    /// missing sprite returns null and is not cached, so it is looked up again on the next visit.
    /// </summary>
    Sprite getShortCut()
    {
        if (shortcutCache.ContainsKey(levelIndex))
            return shortcutCache[levelIndex];

        Sprite sprite = Resources.Load<Sprite>("Images/levelShortcut/level" + (levelIndex + 1));

        if (sprite == null)
            return null;

        shortcutCache.Add(levelIndex,sprite);

        return sprite;
    }

    public void leftClick()
    {
        levelIndex--;

        // The clamp keeps the index at 0 even if held-button steps keep arriving after the first
        // level is reached.
        if (levelIndex < 0)
            levelIndex = 0;

        updateUI();

        // Any step hides the hand hint that showHand turns on.
        hand.gameObject.SetActive(false);
    }

    public void rightClick()
    {
        levelIndex++;

        // Same clamp at the top end, reading the best level again at this moment.
        if (levelIndex > Data.getLevelBest())
            levelIndex = Data.getLevelBest();

        updateUI();

        hand.gameObject.SetActive(false);

    }

    void showHand()
    {
        hand.gameObject.SetActive(true);
    
    }
 
}
