using UnityEngine;

public class Util
{
    /// <summary>
    /// The screen's width and height in world units, through the main camera.
    /// </summary>
    public static Vector2 getScreenSizeInWorld()
    {
        Vector3 leftBottom = Camera.main.ScreenToWorldPoint(Vector3.zero);
        Vector3 rightTop = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));

        return rightTop - leftBottom;
    }
}
