/*
 * Turns pointer enter and exit on a button into onHold steps. A quick enter and exit fires one
 * step with a click sound. Staying past 0.3 s switches to hold mode, which fires a step every 0.1
 * s until exit.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Home_btn : MonoBehaviour,IPointerEnterHandler,IPointerExitHandler
{

    bool hold;
    float time;
    public event OnHoldListener onHold;
    public delegate void OnHoldListener();

   
    void Update()
    {
        if (hold)
        {
            time += Time.deltaTime;

            if (time >= 0.1f)
            {
                time = 0;

                if (onHold != null)
                    onHold();
            }
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        Invoke("setHoldStatus", 0.3f);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        CancelInvoke("setHoldStatus");

        // Only a short press steps here; after a hold has begun, its repeated steps already ran,
        // so exit just resets the state.
        if (!hold)
        {
            onHold();

            SoundManager.instance.playClick();
          }

        hold = false;
        time = 0;
    }


    void setHoldStatus()
    {
        hold = true;
        time = 0;

         SoundManager.instance.playClick();
    }
}
