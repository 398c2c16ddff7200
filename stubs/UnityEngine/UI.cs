// Stand-in for the Unity engine's UI, event system, events and scene loading: what the game calls.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;

        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        Sprite overridden;
        float fill = 1;

        public Sprite overrideSprite
        {
            get { return overridden ?? sprite; }
            set { overridden = value; }
        }

        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp01(value); }
        }
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : UnityEvent { }

        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    /// <summary>
    /// Lays its active children out in rows of cellSize from its top-left corner when cellSize is set.
    /// </summary>
    public class GridLayoutGroup : MonoBehaviour
    {
        Vector2 size;
        public Vector2 spacing;

        public Vector2 cellSize
        {
            get { return size; }
            // Unity lays children out during its layout rebuild and keeps them laid out. Here only
            // this setter moves them, so a later change to spacing or children has no effect until
            // cellSize is set again.
            set
            {
                size = value;
                Rect rect = ((RectTransform)transform).rect;
                int columns = System.Math.Max(1, (int)((rect.width + spacing.x) / (size.x + spacing.x) + 0.001f));
                int i = 0;
                foreach (RectTransform child in transform.children.Where(c => c.gameObject.activeSelf).Cast<RectTransform>())
                {
                    child.sizeDelta = size;
                    child.localPosition = new Vector3(rect.xMin + i % columns * (size.x + spacing.x) + size.x / 2,
                        rect.yMax - i / columns * (size.y + spacing.y) - size.y / 2, 0);
                    i++;
                }
            }
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            calls.Add(call);
        }

        public void Invoke()
        {
            calls.ToList().ForEach(c => c());
        }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Unity's constructor takes an EventSystem and the object carries pointer data; this one takes
    /// nothing and holds nothing.
    /// </summary>
    public class PointerEventData { }

    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }

    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }

    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }

    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public enum LoadSceneMode { Single }

    /// <summary>
    /// LoadScene acts at the end of the frame: the scene's objects go, those kept by DontDestroyOnLoad
    /// stay, then sceneLoaded is raised and the host builds the new scene.
    /// </summary>
    public static class SceneManager
    {
        static string pending;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName)
        {
            pending = sceneName;
        }

        internal static void load()
        {
            if (pending == null)
                return;
            string name = pending;
            pending = null;
            foreach (GameObject o in GameObject.all.Where(o => o.transform.parent == null && !o.kept).ToList())
                o.destroy();
            if (sceneLoaded != null)
                sceneLoaded(new Scene { name = name }, LoadSceneMode.Single);
        }

        internal static void reset()
        {
            pending = null;
            sceneLoaded = null;
        }
    }
}
