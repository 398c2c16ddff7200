/*
 * Reports pointer entry on one grid cell to onEnter subscribers, tagged with the index given
 * through setIndex. Level14 sets both right after adding the component. Nothing is reported while
 * Dialog.showed is set.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Level14_cell : MonoBehaviour, IPointerEnterHandler
{
    int index;
    public delegate void OnPointerEnterListener(int index);
    public event OnPointerEnterListener onEnter;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (Dialog.showed)
        {
            return;
        }
        onEnter?.Invoke(index);
    }

    public void setIndex(int index)
    {
        this.index = index;
    }
}
