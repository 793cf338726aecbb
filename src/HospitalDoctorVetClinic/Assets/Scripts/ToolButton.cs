/*
 * Turns a sprite into a button or a draggable tool that reports its mouse and physics events by
 * message name. Each event broadcasts the ButtonType name plus a suffix such as MouseDown or
 * TriggerEnter. Mouse events go to OnClick, and contacts go to OnCollision, which falls back to
 * OnClick. The name and tag of the pressed tool, and the name of a tool in a trigger, are written
 * to PlayerPrefs for receivers to read. A pressed sprite draws at sorting order 2 and gets its own
 * order back on release, after sliding home if draggable.
 */
using UnityEngine;
using System.Collections;

public class ToolButton : MonoBehaviour {

    private Vector3 InitialPos;

    /// <summary>
    /// Enum value names become message prefixes, so renaming a value changes which receiver method
    /// is called.
    /// </summary>
    public enum ButtonType{None, HeadPhone, CakePastry, MedicinePill, iPodNext, iPodPrevious, iPodVolumeUp, iPodVolumeDown, iPodStop, 
                                Fruit, MixtureMachine, FruitBasket, JuiceGlass, Chair, Lights, OxygenMask, BPCheck, StethoScope
                            , TubeGel, UltraSono, Diaper, MouthPiece, Tissue, Milk, Powder, AppleInHand, BellyColliderForFaceExpression
                            ,HomeIcon,ClinicIcon,BabyIcon,BackButton, PlayButton, RateButton, ShareButton, CameraButton, EyeWater
    , Toy, FBLikeButton, RestartButton}; 
    public ButtonType buttonType;

    public GameObject OnClick;

    public bool Draggable = false;

    /// <summary>
    /// Holds the distance from the camera to this object along z, used as the depth when converting
    /// the mouse position to world space.
    /// </summary>
    private float MousePositionOffsetZ;

    public Vector2 DragPosOffset;

    /// <summary>
    /// Holds the sorting order captured in Start and restored after a press.
    /// </summary>
    private int OwnLayerOrder;

    public GameObject OnCollision;

	// Use this for initialization
	void Start () {
        if (GetComponent<SpriteRenderer>() != null)
        {
            OwnLayerOrder = GetComponent<SpriteRenderer>().sortingOrder;
        }
        // Mouse and drag events need a collider, and 2D collision and trigger messages need a
        // Rigidbody2D on one side. The added body is kinematic, with no gravity or rotation, so
        // only dragging moves it.
        if (Draggable)
        {
            if (GetComponent<Rigidbody2D>() == null)
            {
                this.gameObject.AddComponent<Rigidbody2D>();
                GetComponent<Rigidbody2D>().gravityScale = 0;
                GetComponent<Rigidbody2D>().isKinematic = true;
                GetComponent<Rigidbody2D>().fixedAngle = true;
            }
            if (GetComponent<BoxCollider2D>() == null && GetComponent<PolygonCollider2D>() == null && GetComponent<CircleCollider2D>() == null)
            {
                this.gameObject.AddComponent<BoxCollider2D>();
            }
        }
        if (OnCollision == null)
        {
            OnCollision = OnClick;
        }

        // This is the home position for ButtonBackOnPosition, in the parent's space.
        InitialPos = this.transform.localPosition;
        MousePositionOffsetZ = this.transform.position.z - Camera.main.transform.position.z;
	}

    void OnMouseDown()
    {
        if (GetComponent<SpriteRenderer>() != null)
        {
            GetComponent<SpriteRenderer>().sortingOrder = 2;
        }
        // Written before the broadcast so receivers can read which tool was pressed.
        PlayerPrefs.SetString("CurrentToolName", gameObject.name);
        PlayerPrefs.SetString("CurrentToolTag", gameObject.tag);
        // DontRequireReceiver lets a button broadcast events that no script handles without
        // raising errors.
        OnClick.BroadcastMessage(buttonType.ToString() + "MouseDown", SendMessageOptions.DontRequireReceiver);
    }

    void OnMouseUp()
    {
        PlayerPrefs.SetString("CurrentToolName", gameObject.name);
        PlayerPrefs.SetString("CurrentToolTag", gameObject.tag);
        if (Draggable)
        {
            StartCoroutine(ButtonBackOnPosition());
        }
        else if (GetComponent<SpriteRenderer>() != null)
        {
            GetComponent<SpriteRenderer>().sortingOrder = OwnLayerOrder;
        }

		OnClick.BroadcastMessage(buttonType.ToString() + "MouseUp", SendMessageOptions.DontRequireReceiver);
    }

    void OnMouseDrag()
    {
        if (Draggable)
        {
            // Determine this button's position based on the mouse position with an offset.

            Vector3 mousePos = Input.mousePosition;
            mousePos.z = MousePositionOffsetZ;
            Vector3 targetPos = Camera.main.ScreenToWorldPoint(mousePos);

            // Moves 80% of the way toward the mouse each drag frame, plus DragPosOffset. Building
            // a Vector2 sets local z to 0.
            this.transform.localPosition = new Vector2(Mathf.Lerp(this.transform.localPosition.x, targetPos.x, 0.8f) + DragPosOffset.x,
                                                           Mathf.Lerp(this.transform.localPosition.y, targetPos.y, 0.8f) + DragPosOffset.y);
        }

        OnClick.BroadcastMessage(buttonType.ToString() + "MouseDrag", SendMessageOptions.DontRequireReceiver);
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        // Collision and trigger messages pass the other object as the argument.
        OnCollision.BroadcastMessage(buttonType.ToString() + "CollisionEnter", coll.gameObject, SendMessageOptions.DontRequireReceiver);
    }

    void OnCollisionStay2D(Collision2D coll)
    {
        OnCollision.BroadcastMessage(buttonType.ToString() + "CollisionStay", coll.gameObject, SendMessageOptions.DontRequireReceiver);
    }

    void OnCollisionExit2D(Collision2D coll)
    {
        OnCollision.BroadcastMessage(buttonType.ToString() + "CollisionExit", coll.gameObject, SendMessageOptions.DontRequireReceiver);
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        Debug.Log(": " + buttonType.ToString() + " : " + coll.gameObject.name);

        PlayerPrefs.SetString("CurrentTriggerToolName", gameObject.name);

        OnCollision.BroadcastMessage(buttonType.ToString() + "TriggerEnter", coll.gameObject, SendMessageOptions.DontRequireReceiver);
    }

    void OnTriggerStay2D(Collider2D coll)
    {
        PlayerPrefs.SetString("CurrentTriggerToolName", gameObject.name);
        OnCollision.BroadcastMessage(buttonType.ToString() + "TriggerStay", coll.gameObject, SendMessageOptions.DontRequireReceiver);
    }

    void OnTriggerExit2D(Collider2D coll)
    {
        // On exit, the stored trigger tool name is overwritten with null.
        PlayerPrefs.SetString("CurrentTriggerToolName", null);
        OnCollision.BroadcastMessage(buttonType.ToString() + "TriggerExit", coll.gameObject, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Each frame moves a share of the remaining distance toward InitialPos, equal to
    /// Time.smoothDeltaTime times 5, about 0.08 at 60 fps. It stops once within 0.01, then restores
    /// the sorting order.
    /// </summary>
    IEnumerator ButtonBackOnPosition()
    {
        if (Draggable)
        {
            Debug.Log("BackOnPos");
            while (Vector3.Distance(this.transform.localPosition, InitialPos) >= 0.01f)
            {
                this.transform.localPosition = Vector3.Lerp(this.transform.localPosition, InitialPos, Time.smoothDeltaTime * 5f);
                yield return 0;
            }
        }
        if (GetComponent<SpriteRenderer>() != null)
        {
            GetComponent<SpriteRenderer>().sortingOrder = OwnLayerOrder;
        }
    }
}
