/*
 * Level 10 is a timing puzzle on this object's scale: holding the pointer grows it 0.01 per frame,
 * and each release must land within a 0.3-wide window around the next of five evenly spaced
 * targets between scale 1 and 4. A miss, or growing past the current window while held, sets fail,
 * which shrinks the object 0.02 per frame back to scale 1 and restarts at stage 1. The last stage
 * needs no release: the level finishes once scale reaches 4 while held.
 */
using UnityEngine;
using UnityEngine.EventSystems;


/// <summary>
/// level10
/// </summary>
public class Level10 : MonoBehaviour,IPointerDownHandler,IPointerUpHandler {

    bool down = false;
    bool finished = false;
    float stageLength;

    float startScale = 1f;

    float destScale = 4f;

    float stageCount = 5;

    Vector3 increase = new Vector3(0.01f, 0.01f, 0);

    bool fail = false;

    float range = 0.3f;
    int stage = 1;
	// Use this for initialization
	void Start () {

        // (4 - 1) / 5 = 0.6, so stages 1 to 4 target scales 1.6, 2.2, 2.8 and 3.4.
        stageLength = (destScale - startScale) / stageCount;

	}
	
	// Update is called once per frame
    void Update()
    {

        if (Dialog.showed)
            return;

        if (finished)
            return;

        if (fail)
        {
            // Clearing down every frame means a pointer held through the shrink must be pressed
            // again before growth resumes.
            down = false;
            transform.localScale -= increase * 2;

            if (transform.localScale.x <= startScale)
            {
                // Resets z as well, to startScale.
                transform.localScale = new Vector3(startScale,startScale,startScale);
                fail = false;
            }

            return;
        }

        if (down)
        {
            transform.localScale += increase;

            // E.g. stage 2: 1 + 0.6 * 2 + 0.15 = 2.35; holding past it fails at once.
            float stageMax = startScale + stageLength * (stage) + (range / 2);

            if (stage == stageCount)
            {
                if (transform.localScale.x >= destScale)
                {
                    finish();
                    return;
                }
            }
            else
            {
                if (transform.localScale.x > stageMax)
                {
                    fail = true;
                    stage = 1;
                    return;
                }
            }
        }
	}

    public void OnPointerDown(PointerEventData eventData)
    {
        if (Dialog.showed)
            return;

        if (finished)
            return;

        down = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (Dialog.showed)
            return;

        // A release during the shrink is ignored, so the shrink always runs back to scale 1.
        if (finished || fail)
            return;

        down = false;


     
        float stageMin = startScale + stageLength * (stage) - (range / 2);
        float stageMax = startScale + stageLength * (stage) + (range / 2);

      
        if (stage == stageCount)
        {
            if (transform.localScale.x < destScale)
            {
                stage = 1;
                fail = true;
                return;
            }
        }
        else
        {
            // E.g. stage 1 accepts a release between 1.45 and 1.75.
            if (transform.localScale.x >= stageMin && transform.localScale.x <= stageMax)
            {
                stage++;
            }
            else
            {
                stage = 1;
                fail = true;
                return;
            }
        }


        

    }


    void finish()
    {
        finished = true;

      

        LevelLoadManager.nextLevel();
    }
}
