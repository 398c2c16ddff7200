/*
 * Runs a dial puzzle in which three handlers are turned by pushing their Rigidbody2D with pointer
 * drags. Each handler's turn, in 45-degree steps, shifts two counters that start at -28 and 28 by
 * fixed weights. Each physics step recomputes both counters from all handler angles and shows them
 * on fill bars and texts. It starts an animated reset when either counter leaves its range and
 * ends the level when both reach 0. While resetting, Update and FixedUpdate do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Level22 : MonoBehaviour {
    public Image progressLeft;
    public Image progressRight;
    public Text numLeft;
    public Text NumRight;
    public GameObject[] Handlers;
    GameObject handler;
    bool drag;
    Vector3 lastPos;
    bool finished;
    bool isResetting;
    float forceFactor = 25;
    /// <summary>
    /// Row i holds the per-step change of the left and right counters for Handlers[i], so Handlers
    /// may have at most three entries.
    /// </summary>
    int[,] values = {
        {3, -5},
        {-2, 4},
        {5, -4}
    };
    // Use this for initialization
    void Start () {
        
    }
    
    // Update is called once per frame
    void Update () {
        if (Dialog.showed) {
            return;
        }
        
        if (finished || isResetting) {
            return;
        }

        if(Input.GetMouseButtonDown(0)){
            handler = getRotateItem ();
            if(handler != null){
                drag = true;
                lastPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            }
        } else if (Input.GetMouseButtonUp(0)) {
            drag = false;
        }

        if (drag && handler != null) {
            Vector3 screenWorld = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Short moves are skipped without updating lastPos, so movement builds up until it
            // passes 0.2 units before any force is applied.
            if ((screenWorld - lastPos).magnitude < 0.2f) {
                return;
            }
            handler.GetComponent<Rigidbody2D>().AddForceAtPosition((screenWorld - lastPos) * forceFactor, lastPos);
            lastPos = screenWorld;
        }
    }

    void FixedUpdate()
    {
        if (Dialog.showed) {
            return;
        }
        
        if (finished || isResetting) {
            return;
        }
        if (drag) {
            if (handler != null) {
                Rigidbody2D rb = handler.GetComponent<Rigidbody2D> ();
                if (rb.angularVelocity < 0) {
                    // While dragging, a clockwise turn is stopped at Euler z 90, which is 270
                    // degrees from rest. A counter-clockwise turn is stopped at rest, where the
                    // angle wraps past 360 to small values.
                    if (handler.transform.eulerAngles.z <= 90) {
                        handler.transform.rotation = Quaternion.AngleAxis (90, Vector3.forward);
                        rb.angularVelocity = 0;
                    }
                }
                if (rb.angularVelocity > 0) {
                    if (handler.transform.eulerAngles.z >= 360 || handler.transform.eulerAngles.z <= 10) {
                        handler.transform.rotation = Quaternion.AngleAxis (0, Vector3.forward);
                        rb.angularVelocity = 0;
                    }
                }
            }
        } else {
            // Once released, the handler's spin is stopped so it keeps its angle.
            if (handler != null) {
                handler.GetComponent<Rigidbody2D>().angularVelocity = 0;
            }
        }
        int left = -28;
        int right = 28;
        for (int i = 0; i < Handlers.Length; i++) {
            float angle = 0;
            if (Handlers [i].transform.eulerAngles.z != 0) {
                // Measures the clockwise turn. For example, Euler z 270 gives angle 90 and factor
                // 2, so Handlers[0] moves left from -28 to -22 and right from 28 to 18.
                angle = 360 - Handlers [i].transform.eulerAngles.z;
            }
            int factor = (int)angle / 45;
            left += values [i, 0] * factor;
            right += values [i, 1] * factor;
        }
        if (left > 0 || right < 0 || left < -28 || right > 28) {
            StartCoroutine (reset ());
            return;
        }
        setValue (left, right);
        if (left == 0 && right == 0) {
            finish ();
            return;
        }
    }
    void setValue(int left, int right)
    {
        // left is never positive here, so -left / 28 maps -28..0 onto fill 1..0; for example, -14
        // gives 0.5.
        progressLeft.fillAmount = -left / 28f;
        progressRight.fillAmount = right / 28f;
        numLeft.text = left + string.Empty;
        NumRight.text = right + string.Empty;
    }

    IEnumerator reset()
    {
        drag = false;
        isResetting = true;
        // Each frame the bars fill by 0.01 until clamped at 1, and the handlers turn by 3 degrees.
        // A bar at 0.5 needs 50 frames.
        float progressReset = 0.01f;
        float handlerReset = 3f;
        while (isResetting) {
            progressLeft.fillAmount += progressReset;
            if (progressLeft.fillAmount > 1) {
                progressLeft.fillAmount = 1;
            }
            progressRight.fillAmount += progressReset;
            if (progressRight.fillAmount > 1) {
                progressRight.fillAmount = 1;
            }
            numLeft.text = "-" + (int)(progressLeft.fillAmount * 28);
            NumRight.text = string.Empty + (int)(progressRight.fillAmount * 28);
            Vector3 rotation = Vector3.zero;
            for (int i = 0; i < Handlers.Length; i++) {
                Handlers[i].GetComponent<Rigidbody2D>().angularVelocity = 0;
                rotation = Handlers [i].transform.eulerAngles;
                rotation.z += handlerReset;
                Handlers [i].transform.eulerAngles = rotation;
                // A handler whose Euler z lands in (0, 30] after the step, such as one that
                // wrapped past 360, is snapped to 0 so it rests there.
                if ( rotation.z > 0 && rotation.z <= handlerReset * 10) {
                    rotation.z = 0;
                    Handlers [i].transform.eulerAngles = rotation;
                }
            }
            if (resetFinish ()) {
                isResetting = false;
                break;
            }
            yield return 0;
        }
    }
    
    bool resetFinish()
    {
        // Fill is clamped to exactly 1, so the equality can be met. A handler counts as at rest
        // when its rotation quaternion has a zero z component.
        bool progress = (progressLeft.fillAmount == 1 && progressRight.fillAmount == 1);
        bool handlersAtZero = true;
        for (int i = 0; i < Handlers.Length; i++) {
            if (Handlers [i].transform.rotation.z != 0) {
                handlersAtZero = false;
            }
        }
        return progress && handlersAtZero;
    }

    GameObject getRotateItem()
    {
        Vector3 screenWorld = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        for (int i = 0; i < Handlers.Length; i++) {
            if (Vector2.Distance (Handlers [i].transform.position, screenWorld) < 2) {
                return Handlers [i];
            }
        }
        return null;
    }

    void finish()
    {
        finished = true;
        LevelLoadManager.nextLevel ();
    }
}
