using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The tips button of a level scene; a tap shows the current level's tip in its dialog.
/// </summary>
public class Tips : MonoBehaviour, IPointerClickHandler
{
    static Tips instance;

    public Dialog dialog;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// True when the pointer lies on the tips button, so a level can tell a press on it from a move.
    /// </summary>
    public static bool isPointerOn()
    {
        return instance != null &&
            RectTransformUtility.RectangleContainsScreenPoint(instance.transform as RectTransform, Input.mousePosition, Camera.main);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        dialog.show(TipsContentManager.getTip(Data.getLevelCurrent()));
    }
}
