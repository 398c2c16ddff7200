using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part that Unity's editor and player do for the game: builds a scene's objects in code, as
/// the scene files would hold them, and feeds a player's touches frame by frame.
/// </summary>
public static class Scenes
{
    public static Transform canvas;

    /// <summary>
    /// The scene's Canvas: 720 x 1280 canvas units, 100 to a world unit, made inactive so that the
    /// public fields are wired before Awake; open() activates it.
    /// </summary>
    public static Transform newCanvas()
    {
        GameObject go = new GameObject("Canvas", typeof(RectTransform));
        go.SetActive(false);
        ((RectTransform)go.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
        go.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
        return canvas = go.transform;
    }

    public static void open()
    {
        if (canvas != null)
            canvas.gameObject.SetActive(true);
    }

    public static T ui<T>(string name, Transform parent, float x, float y, float width, float height) where T : Component
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        ((RectTransform)go.transform).sizeDelta = new Vector2(width, height);
        return go.AddComponent<T>();
    }

    public static void welcome()
    {
        new GameObject("Welcome").AddComponent<Welcome>();
    }

    public static Home home()
    {
        Transform c = newCanvas();
        Home home = ui<Home>("Home", c, 0, 0, 720, 1280);
        home.left = ui<Button>("left", c, -250, 0, 120, 120);
        home.left.gameObject.AddComponent<Home_btn>();
        home.right = ui<Button>("right", c, 250, 0, 120, 120);
        home.right.gameObject.AddComponent<Home_btn>();
        home.shortcut = ui<Image>("shortcut", c, 0, 150, 400, 600);
        home.hand = ui<Image>("hand", c, 250, -100, 80, 80);
        home.level = ui<Text>("level", c, 0, -250, 200, 80);
        ui<Button>("play", c, 0, -450, 240, 120).onClick.AddListener(home.loadLevel);
        ui<Back>("Back", null, -3, 5.6f, 80, 80).transform.localScale = c.localScale;
        open();
        return home;
    }

    /// <summary>
    /// The tips button a level scene holds, at the top right, with its dialog.
    /// </summary>
    public static Tips tips(Transform c)
    {
        Dialog dialog = ui<Dialog>("Dialog", c, 0, 0, 600, 400);
        dialog.gameObject.SetActive(false);
        dialog.content = ui<Text>("content", dialog.transform, 0, 0, 560, 300);
        Tips tips = ui<Tips>("tips", c, 300, 580, 80, 80);
        tips.dialog = dialog;
        return tips;
    }

    public static Level1 level1()
    {
        Transform c = newCanvas();
        Level1 level = ui<Level1>("Level1", c, 0, 0, 720, 1280);
        level.cover = ui<Image>("cover", c, 0, 0, 720, 1280);
        level.cover.fillAmount = 0;
        level.line = ui<Image>("line", c, 0, 250, 10, 500);
        level.line.fillAmount = 0.1f;
        level.handle = ui<Image>("handle", c, 0, 500, 120, 120);
        tips(c);
        open();
        return level;
    }

    /// <summary>
    /// Where an object's position lies on the screen, in pixels.
    /// </summary>
    public static Vector2 screenPoint(Component component)
    {
        Vector3 p = component.transform.position;
        return new Vector2(p.x * 100 + Screen.width / 2f, p.y * 100 + Screen.height / 2f);
    }

    public static void press(Vector2 point)
    {
        Input.mousePosition = point;
        Input.SetMouseButton(true);
        Host.Frame();
    }

    public static void moveTo(Vector2 point)
    {
        Input.mousePosition = point;
        Host.Frame();
    }

    public static void release()
    {
        Input.SetMouseButton(false);
        Host.Frame();
    }
}
