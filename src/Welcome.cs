/*
 * Waits two seconds after starting, then loads the scene named Home.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Welcome : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        Invoke("loadHome", 2f);
    }
    void loadHome()
    {
        SceneManager.LoadScene("Home");
    }
}
