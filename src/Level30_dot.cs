/*
 * Forwards pointer-enter events to listeners with an index set by the owner, unless a dialog is
 * open. Each DotInfo names a reachable dot plus the sub dots and line objects that this link marks
 * and lights.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class Level30_dot : MonoBehaviour , IPointerEnterHandler{

    public delegate void OnPointerEnterListener(int index);

    public event OnPointerEnterListener onEnter;

    public List<DotInfo> dotInfos;
    private int index = 0;

    public void OnPointerEnter(PointerEventData eventData) {
        if (Dialog.showed) {
            return;
        }
        if (onEnter != null) {
            onEnter.Invoke(index);
        }
    }

    public void setIndex(int index) {
        this.index = index;
    }

    [System.Serializable]
    public class DotInfo {
        public Level30_dot dot;
        public List<Level30_dot> sub;
        public List<GameObject> lines;
    }
}
