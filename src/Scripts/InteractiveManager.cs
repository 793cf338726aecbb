/*
 * Drives two idle effects. A coroutine that restarts itself blinks the eyes for half a second
 * every five seconds, but only while the face shows the neutral sprite. Tapping the light, whose
 * object is found by the name stored under "CurrentToolName", flickers the listed textures and
 * sprites. The `LightOff` flag blocks a second flicker until the current one ends.
 */
using UnityEngine;
using System.Collections;

public class InteractiveManager : MonoBehaviour {

	public GUITexture[] TexturesInLightOff;
	public SpriteRenderer[] SpritesInLightOff;
	public GameObject ClosedEye;
	public GameObject FaceExpression;
	public Sprite NormalFaceExpression;

	private GameObject CurrentLight;
	private bool LightOff;
	private int count;
	// Use this for initialization
	void Start () {
		StartCoroutine(MakeEyesClose());
	}

	public void LightsMouseDown(){
		// Each cycle dims alpha by 0.2 and then restores it. `count` runs 1, 2, 3 (restart) and
		// then 4 (stop), so four cycles play before the flag and the overlay are reset.
		if (!LightOff) {
			LightOff = true;
			CurrentLight = GameObject.Find (PlayerPrefs.GetString ("CurrentToolName"));
			CurrentLight.GetComponent<SpriteRenderer>().enabled = true;
			StartCoroutine (TurnOffLightAnim(CurrentLight));
		}
	}
	
	IEnumerator MakeEyesClose(){
		yield return new WaitForSeconds (5f);
		if(FaceExpression.GetComponent<SpriteRenderer>().sprite == NormalFaceExpression){
			ClosedEye.SetActive (true);
			yield return new WaitForSeconds (0.5f);
			ClosedEye.SetActive (false);
		}
		StartCoroutine(MakeEyesClose());

	}

	IEnumerator TurnOffLightAnim(GameObject Lights){
		foreach(GUITexture tx in TexturesInLightOff){
			tx.color -= new Color(0f,0f,0f,0.2f);
		}
		foreach(SpriteRenderer sprt in SpritesInLightOff){
			sprt.color -= new Color(0f,0f,0f,0.2f);
		}
		CurrentLight.GetComponent<SpriteRenderer>().color = new Color (0f, 0f, 0f, 0.3f);

		yield return new WaitForSeconds (0.2f);
		foreach(GUITexture tx in TexturesInLightOff){
			tx.color += new Color(0f,0f,0f,0.2f);
		}
		foreach(SpriteRenderer sprt in SpritesInLightOff){
			sprt.color += new Color(0f,0f,0f,0.2f);
		}
		CurrentLight.GetComponent<SpriteRenderer>().color = new Color (0f, 0f, 0f, 0f);
		yield return new WaitForSeconds (0.2f);
		count++;
		if (count <= 3) {
			StartCoroutine (TurnOffLightAnim (CurrentLight));
		} else {
			count = 0;
			CurrentLight.GetComponent<SpriteRenderer>().enabled = false;
			LightOff = false;
		}
	}

}
