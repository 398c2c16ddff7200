/*
 * Turns a pointer press on a handle into a brief pressed look and an onDown notification carrying
 * the handle's index.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Level17_item : MonoBehaviour, IPointerDownHandler
{
    public Sprite down;

    private Sprite init;
    int index;
    public delegate void OnPointerDownListener(int index);
    public event OnPointerDownListener onDown;

    private void Awake()
    {
        init = GetComponent<Image>().sprite;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (Dialog.showed)
        {
            return;
        }
        GetComponent<Image>().overrideSprite = down;
        // Restores the original sprite after 0.15 seconds through the rest method name. The
        // notification is sent at once, without waiting for that.
        Invoke("rest", 0.15f);
        onDown?.Invoke(index);
    }

    void rest()
    {
        GetComponent<Image>().overrideSprite = init;
    }

    public void setIndex(int index)
    {
        this.index = index;
    }
}
