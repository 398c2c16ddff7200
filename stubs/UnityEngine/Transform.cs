// Stand-in for the Unity engine: transforms with parents, in two dimensions (rotation about z only).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        float angle;

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return parentTransform; } }
        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
        public int childCount { get { return children.Count; } }

        /// <summary>
        /// Only position is kept when worldPositionStays is true; Unity also keeps world rotation
        /// and scale.
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 world = position;
            if (parentTransform != null)
                parentTransform.children.Remove(this);
            parentTransform = parent;
            if (parent != null)
                parent.children.Add(this);
            if (worldPositionStays)
                position = world;
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// Searches direct children by exact name only; Unity also accepts a slash-separated path.
        /// </summary>
        public Transform Find(string name)
        {
            return children.FirstOrDefault(c => c.gameObject.name == name);
        }

        float worldAngle { get { return (parentTransform == null ? 0 : parentTransform.worldAngle) + angle; } }

        Vector3 lossyScale
        {
            get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
        }

        internal Vector3 TransformPoint(Vector3 point)
        {
            return position + Quaternion.AngleAxis(worldAngle, Vector3.forward).rotate(Vector3.Scale(lossyScale, point));
        }

        internal Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = Quaternion.AngleAxis(-worldAngle, Vector3.forward).rotate(point - position);
            Vector3 scale = lossyScale;
            return new Vector3(p.x / scale.x, p.y / scale.y, scale.z == 0 ? 0 : p.z / scale.z);
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return Quaternion.AngleAxis(worldAngle, Vector3.forward); }
            set { eulerAngles = value.eulerAngles; }
        }

        public Vector3 eulerAngles
        {
            get { return new Vector3(0, 0, Quaternion.normalize(worldAngle)); }
            set { angle = value.z - (parentTransform == null ? 0 : parentTransform.worldAngle); }
        }

        /// <summary>
        /// xAngle and yAngle are ignored here, unlike Unity, which turns about all three axes.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            angle += zAngle;
        }
    }

    /// <summary>
    /// A UI object's transform: its rect is sizeDelta in canvas units, centred on its position.
    /// </summary>
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);

        public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }

        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            Rect r = rect;
            fourCornersArray[0] = TransformPoint(new Vector3(r.xMin, r.yMin, 0));
            fourCornersArray[1] = TransformPoint(new Vector3(r.xMin, r.yMax, 0));
            fourCornersArray[2] = TransformPoint(new Vector3(r.xMax, r.yMax, 0));
            fourCornersArray[3] = TransformPoint(new Vector3(r.xMax, r.yMin, 0));
        }
    }

    public static class RectTransformUtility
    {
        /// <summary>
        /// cam must not be null here, while Unity accepts null for overlay canvases.
        /// </summary>
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            return rect.rect.Contains(rect.InverseTransformPoint(cam.ScreenToWorldPoint(screenPoint)));
        }
    }
}
