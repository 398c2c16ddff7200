using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// The back button over the levels, kept across scenes; a tap loads Home.
/// </summary>
public class Back : MonoBehaviour, IPointerClickHandler
{
    static Back instance;

    void Awake()
    {
        // Home holds the button, so it is made again each time Home loads; the first one stays.
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }

        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public static void show()
    {
        instance.gameObject.SetActive(true);
    }

    public static void hide()
    {
        instance.gameObject.SetActive(false);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        SceneManager.LoadScene("Home");
    }
}
