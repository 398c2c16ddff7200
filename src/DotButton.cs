using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Raises onDown when a pointer presses it.
/// </summary>
public class DotButton : MonoBehaviour, IPointerDownHandler
{
    public delegate void OnPointerDownListener(PointerEventData eventData);
    public event OnPointerDownListener onDown;

    public void OnPointerDown(PointerEventData eventData)
    {
        if (onDown != null)
            onDown(eventData);
    }
}
