using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A modal panel. While one is active, showed is true and the levels ignore their input.
/// </summary>
public class Dialog : MonoBehaviour
{
    public static bool showed = false;

    public Text content;

    void OnEnable()
    {
        showed = true;
    }

    void OnDisable()
    {
        showed = false;
    }

    public void show(string text)
    {
        content.text = text;

        gameObject.SetActive(true);
    }

    public void close()
    {
        gameObject.SetActive(false);
    }
}
