/*
 * Forwards a mouse press on this object to OnClick as a ClickedOnStar broadcast.
 */
using UnityEngine;

public class TouchOnStar : MonoBehaviour {

    public GameObject OnClick;

	void OnMouseDown()
    {
        OnClick.BroadcastMessage("ClickedOnStar", this.gameObject);
    }
}
