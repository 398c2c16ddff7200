// Stand-in for the house-ad promotion service and its server, which can't be had here: a promotion
// "loads" at once with a blank placeholder image, and shows full screen until it is tapped.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PromotionHttp
{
    public class PromotionImageInfo
    {
        public Sprite image;
    }

    static PromotionHttp promotionHttp;

    public static PromotionHttp instance
    {
        get
        {
            if (promotionHttp == null)
                promotionHttp = new PromotionHttp();
            return promotionHttp;
        }
    }

    public void getPromotion(bool fullScreen)
    {
        EventService.Instance.GetEvent<Messages.PROMOTION_LOADED>().Publish(new PromotionImageInfo { image = new Sprite() });
    }

    public void showFullScreen(Transform parent, Sprite image, System.Action callback)
    {
        GameObject go = new GameObject("Promotion", typeof(RectTransform));
        go.transform.SetParent(parent, false);
        ((RectTransform)go.transform).sizeDelta = ((RectTransform)parent).sizeDelta;
        go.AddComponent<Image>().sprite = image;
        go.AddComponent<PromotionView>().callback = callback;
    }
}

/// <summary>
/// The full-screen promotion: a tap removes it and calls back.
/// </summary>
public class PromotionView : MonoBehaviour, IPointerClickHandler
{
    public System.Action callback;

    public void OnPointerClick(PointerEventData eventData)
    {
        Destroy(gameObject);
        if (callback != null)
            callback();
    }
}
