/*
 * Walks the player through clinic items one step at a time. `Start` records each item's starting x
 * into `XPos` and enables the first usable collider. Each `MoveItems` call slides every item
 * toward the slot `count + 1` places to its left and hides the items that have no such slot. It
 * then enables the next collider and makes that item's child sprites fully opaque.
 */
using UnityEngine;
using System.Collections;

public class MoveClinicItems : MonoBehaviour {
	public GameObject[] ClinicItems;
	public float[] XPos;
	public BoxCollider2D[] ClinicUsableItems;
	public static MoveClinicItems instance;
	private int count;
	/// <summary>
	/// Kept at `count + 1`, so `XPos[Length - 2 - tracker]` is the slot the second-to-last item is
	/// heading for.
	/// </summary>
	private int tracker = 1;

	private Vector3 UltraSonoFinalPos;
	void Start () {
		instance = this;
		for(int a = 0; a <= ClinicItems.Length -1; a++){
			XPos[a] = ClinicItems[a].transform.localPosition.x;
		}
		ClinicUsableItems [count].enabled = true;
		UltraSonoFinalPos = new Vector3 (1f, 0.14f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void MoveItems(){
		StartCoroutine (MovePos ());
	}

	IEnumerator MovePos(){
		if (ClinicItems.Length - 2 - tracker >= 0) {
			// Lerp only approaches its target, so the loop ends once the second-to-last item is
			// within 0.2 of its slot. Example with 6 items and `count` 0: item 1 moves toward
			// `XPos[0]`, item 0 is hidden, and the loop stops near `XPos[3]`.
			while(ClinicItems[ClinicItems.Length -2].transform.localPosition.x - XPos[ClinicItems.Length - 2 - tracker] >= 0.2f){
				for(int a = 0; a <= ClinicItems.Length -1; a++){
					if(a - 1 - count >= 0){
						ClinicItems[a].transform.localPosition = new Vector3(Mathf.Lerp(ClinicItems[a].transform.localPosition.x,XPos[a- 1 - count],Time.smoothDeltaTime* 2f),ClinicItems[a].transform.localPosition.y,ClinicItems[a].transform.localPosition.z);
					}else{
						ClinicItems[a].SetActive(false);
					}

					if(count >= 4){
						// From the fourth step onward the last item is pinned at
						// `UltraSonoFinalPos` and no longer slides.
						ClinicItems[ClinicItems.Length -  1].transform.localPosition = UltraSonoFinalPos;
					}
				}
				yield return 0;
			}

			count++;
			tracker++;
			if(count >= 4){
				ClinicItems[ClinicItems.Length -  1].transform.localPosition = UltraSonoFinalPos;
			}
			ClinicUsableItems[count].enabled = true;
			int childcount = ClinicItems[count].gameObject.transform.childCount;
			for(int a = 0; a < childcount; a++){
				ClinicItems[count].transform.GetChild(a).GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,1f); 
			}
		} 
		else {
			// When no slot is left to slide into, only the next item is enabled and brightened.
			count++;
			ClinicUsableItems[count].enabled = true;
			int childcount = ClinicItems[count].gameObject.transform.childCount;
			for(int a = 0; a < childcount; a++){
				ClinicItems[count].transform.GetChild(a).GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,1f); 
			}
		}
	}
}
