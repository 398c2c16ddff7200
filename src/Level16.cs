/*
 * Pans a layered scene horizontally with a two-finger drag and ends the level when turnOn is
 * called. Update averages both touches' world-space movement, clamps it so the background's edges
 * never move inside the screen, and shifts each layer; desk and switch move at different rates
 * from the rest. turnOn stops the panning by setting finished and starts toYellow, which fades the
 * light, background and desk to yellow before loading the next level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Level16 : MonoBehaviour
{
    public GameObject bg;
    public GameObject house;
    public GameObject desk;
    public GameObject light;
    public GameObject switchBtn;
    public GameObject watch;
    bool finished = false;        //是否结束该关
    /// <summary>
    /// Last world positions of the two touches. Vector3.zero marks that no gesture is in progress.
    /// </summary>
    Vector3 lastPos1 = Vector3.zero;
    Vector3 lastPos2 = Vector3.zero;

    float time;
    Color initColorBg;
    Color initColorDesk;
    Color initColorLight;
    Image bgImg;
    Image deskImg;
    float bgSize;
    float screenLeft;
    float screenRight;
    /// <summary>
    /// Multipliers on the pan step: the desk moves 10% more than the background and the switch 35%
    /// less.
    /// </summary>
    float factorDesk = 1.1f;
    float factorSwitch = 0.65f;

    Color yellow = new Color(1, 1, 0);
    
    // Use this for initialization
    void Awake () {
        bgImg = bg.GetComponent<Image>();
        deskImg = desk.GetComponent<Image>();
        initColorBg = bgImg.color;
        initColorDesk = deskImg.color;
        initColorLight = light.GetComponent<Image>().color;
    }

    private void Start()
    {
        screenLeft = Camera.main.ScreenToWorldPoint(Vector3.zero).x;
        screenRight = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x;
        Vector3[] v = new Vector3[4];
        ((RectTransform)bg.transform).GetWorldCorners(v);
        // World-space width of bg, taken from its bottom-left and top-right corners.
        bgSize = v[2].x - v[0].x;
    }

    // Update is called once per frame
    void Update () {
        if (Dialog.showed)
        {
            return;
        }
        if (finished)
        {
            return;
        }

        if (Input.touchCount < 2)
        {
            lastPos1 = Vector3.zero;
            lastPos2 = Vector3.zero;
        }
        if (Input.touchCount == 2)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)
            {
                // On the first moved frame of a gesture, both positions are seeded from the
                // current touches. This gives a zero delta, which returns below.
                if (lastPos1 == Vector3.zero || lastPos2 == Vector3.zero)
                {
                    lastPos1 = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                    lastPos2 = Camera.main.ScreenToWorldPoint(Input.GetTouch(1).position);
                }

                Vector3 v1 = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                Vector3 v2 = Camera.main.ScreenToWorldPoint(Input.GetTouch(1).position);
                Vector3 delta1 = v1 - lastPos1;
                Vector3 delta2 = v2 - lastPos2;
                // Average movement of the two fingers, scaled by 0.7 and kept horizontal.
                Vector3 delta = ((delta1 + delta2) / 2) * 0.7f;
                delta.y = 0;
                if (delta.x == 0)
                {
                    return;
                }
                // Keeps the left edge at or left of screenLeft. With bg at x 0, width 10 and
                // screenLeft -3, a delta of 3 would put the edge at -2, so the delta is cut to 2
                // and the edge lands on -3.
                if (bg.transform.position.x - bgSize / 2 + delta.x > screenLeft)
                {
                    delta.x = screenLeft - (bg.transform.position.x - bgSize / 2);
                }
                // Same rule for the right edge against screenRight.
                if (bg.transform.position.x + bgSize / 2 + delta.x <= screenRight)
                {
                    delta.x = screenRight - (bg.transform.position.x + bgSize / 2);
                }

                bg.transform.position += delta;
                house.transform.position += delta;
                desk.transform.position += (delta * factorDesk);
                light.transform.position += delta;
                watch.transform.position += delta;
                switchBtn.transform.position += (delta * factorSwitch);
                lastPos1 = v1;
                lastPos2 = v2;
            }

        }
    }
    
    public void turnOn()
    {
        if (Dialog.showed)
        {
            return;
        }
        if (finished)
        {
            return;
        }
        var top = light.transform.Find("top").GetComponent<Image>();
        top.color = yellow;
        finished = true;
        StartCoroutine(toYellow());
    }

    /// <summary>
    /// After half a second, time grows by the frame time each frame, and Lerp reaches yellow once
    /// time hits 1, about a second later.
    /// </summary>
    public IEnumerator toYellow()
    {
        yield return new WaitForSeconds(0.5f);
        var imgLight = light.GetComponent<Image>();
        while (true)
        {
            time += Time.deltaTime;
            imgLight.color = Color.Lerp(initColorLight, yellow, time);
            bgImg.color = Color.Lerp(initColorBg, yellow, time);
            deskImg.color = Color.Lerp(initColorDesk, yellow, time);
            if (time >= 1)
            {
                break;
            }
            yield return 0;
        }
        finish();
    }

    void finish()
    {
        LevelLoadManager.nextLevel();
    }

}
