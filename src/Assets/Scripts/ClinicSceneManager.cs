/*
 * Runs a clinic scene in which tools are dragged onto parts of a mother figure. Mouse-down
 * handlers show a tutorial sprite and a glow on the target area, and mouse-up handlers clear them.
 * Trigger-enter handlers check the touched collider's tag and start a timed coroutine that hides
 * the tool, plays a sound and swaps face and lip sprites. The oxygen, BP, pill, stethoscope and
 * gel coroutines end by calling MoveClinicItems.instance.MoveItems(), while the ultrasound
 * sequence ends the scene instead. Expression changes mostly check that the face is NormalFace
 * first, so one reaction does not overwrite another, and the shared canPlayLaugh flag blocks the
 * belly laugh while the oxygen mask is in use.
 */
using UnityEngine;
using System.Collections;

public class ClinicSceneManager : MonoBehaviour
{
	public GameObject Chair;

	public GameObject OxygenMaskInMouth;
	public GameObject OxygenMaskInCylinder;

	public GameObject BPCheckerInTable;
	public GameObject BPCheckSystem;
	
	public TextMesh BPText;
	
	public GameObject MedicinePill;

	public GameObject StethoInTable;
	public GameObject StethoCheckUpSystem;

	public GameObject TubeGel;
	public GameObject GelInsideTube;
	public GameObject UltraSonoSmallWire;
	public GameObject UltraSonoLongWire;
	public GameObject UltraSonoSystem;
	public GameObject UltraSonoIndicator;
	public GameObject CongratsBabyPanel;
	public GameObject MomParent;
	public GameObject TutorialGlowInMouth;
	public GameObject TutorialGlowInBelly;
	public GameObject TutorialGlowInHand;

	public GameObject FaceExpressionObj;
	public GameObject LipsExpressionObj;

	public Sprite NormalFace;
	public Sprite BigSmileyFace;
	public Sprite DrinkFace;
	public Sprite OddFace;
	public Sprite NormalSmileyFace;

	public Sprite NormalLips;
	public Sprite BigSmileyLips;
	public Sprite DrinkLips;
	public Sprite OddLips;
	public Sprite NormalSmileyLips;

	public GameObject HandIconGelRub;

	public GameObject Tutorial;
	public Sprite OxygenMaskTutorial;
	public Sprite BPCheckTutorial;
	public Sprite MedicinePillTutorial;
	public Sprite StethoTutorial;
	public Sprite TubeGelTutorial;
	public Sprite UltraSonotutorial;

	GameObject CurrentLight;
	/// <summary>
	/// Table positions recorded in Start; the coroutines write them back while a tool is hidden so
	/// it reappears where it began rather than where it was dropped.
	/// </summary>
	Vector3 OxyMaskCylinInitPos;
	Vector3 BPTableInitPos;
	Vector3 MedicinePillInitPos;
	Vector3 StethoTableInitPos;
	Vector3 TubeGelInitPos;

	/// <summary>
	/// Cleared when the oxygen mask reaches the face and set again when the mask sequence ends, so
	/// belly clicks cannot start a laugh in between.
	/// </summary>
	bool canPlayLaugh = true; 
	
	void Start ()
	{	
		// Read before any drag moves the tools, so these are their scene-start positions.
		OxyMaskCylinInitPos = OxygenMaskInCylinder.transform.localPosition;
		BPTableInitPos = BPCheckerInTable.transform.localPosition;
		MedicinePillInitPos = MedicinePill.transform.localPosition;
		StethoTableInitPos = StethoInTable.transform.localPosition;
		TubeGelInitPos	= TubeGel.transform.localPosition;
	}

	public void ChairMouseDown ()
	{
		// Enabling the Animator starts the chair animation; each click also starts its own
		// 2-second timer that switches it off.
		Chair.GetComponent<Animator> ().enabled = true;	
		StartCoroutine (MakeChairVibrateOff());
	}

	public void ChairMouseUp ()
	{
		
	}

	public void ChairMouseDrag ()
	{
		
	}

	public void OxygenMaskMouseDown ()
	{
		TutorialGlowInMouth.SetActive (true);
		Tutorial.GetComponent<SpriteRenderer>().sprite = OxygenMaskTutorial;
	}

	public void OxygenMaskMouseUp ()
	{
		TutorialGlowInMouth.SetActive (false);
		Tutorial.GetComponent<SpriteRenderer>().sprite = null;
	}

	public void OxygenMaskTriggerEnter (GameObject coll)
	{
		// Only contact with the face collider counts; other colliders the mask passes over are
		// ignored.
		if (coll.CompareTag ("FaceCollider")) 
		{
			// Cleared before the coroutine starts so a belly click during the mask sequence cannot
			// switch the face to a laugh.
			canPlayLaugh = false;
			TutorialGlowInMouth.SetActive (false);
			Tutorial.GetComponent<SpriteRenderer>().sprite = null;
			StartCoroutine (MakeOxygenMaskActive ());
		}
	}

	public void BPCheckMouseDown ()
	{
		TutorialGlowInHand.SetActive (true);
		Tutorial.GetComponent<SpriteRenderer>().sprite = BPCheckTutorial;
	}

	public void BPCheckMouseUp ()
	{
		TutorialGlowInHand.SetActive (false);
		Tutorial.GetComponent<SpriteRenderer>().sprite = null;
	}

	public void BPCheckTriggerEnter (GameObject coll)
	{
		if (coll.CompareTag ("HandCollider")) 
		{
			TutorialGlowInHand.SetActive (false);
			Tutorial.GetComponent<SpriteRenderer>().sprite = null;
			StartCoroutine (MakeBPCheck ());
		}
	}

	public void MedicinePillMouseDown ()
	{
		TutorialGlowInMouth.SetActive (true);
		Tutorial.GetComponent<SpriteRenderer>().sprite = MedicinePillTutorial;
	}

	public void MedicinePillMouseUp ()
	{
		TutorialGlowInMouth.SetActive (false);
		Tutorial.GetComponent<SpriteRenderer>().sprite = null;
	}

	public void MedicinePillTriggerEnter (GameObject coll)
	{
		// Both the face contact and the stored tool name must match; the name is reset right away
		// so further contacts during the same drag do not start a second eating sequence.
		if ((coll.CompareTag ("FaceCollider")) && (PlayerPrefs.GetString ("CurrentTriggerToolName")== "MedicinePillToEat")) 
		{
			PlayerPrefs.SetString ("CurrentTriggerToolName", "none");
			TutorialGlowInMouth.SetActive (false);
			StartCoroutine (MakeMedicinePillEat ());
			Debug.Log ("OutSideMedicinePill");
			// The odd face appears only if the face is neutral, and it returns to normal after
			// 0.75 s.
			if (FaceExpressionObj.GetComponent<SpriteRenderer>().sprite == NormalFace) {
					SoundManager.instance.PlayMedicinePillSound();
					Debug.Log ("InsideMedicinePill");
					FaceExpressionObj.GetComponent<SpriteRenderer>().sprite = OddFace;
					LipsExpressionObj.GetComponent<SpriteRenderer>().sprite = OddLips;
					StartCoroutine (MakeNormalFace (0.75f));
					Debug.Log ("qwqwInsideMedicinePill");
			}

			Tutorial.GetComponent<SpriteRenderer>().sprite = null;
		}
	}		

	public void StethoScopeMouseDown ()						 																																	
	{
		TutorialGlowInBelly.SetActive (true);
		Tutorial.GetComponent<SpriteRenderer>().sprite = StethoTutorial;
	}

	public void StethoScopeMouseUp ()
	{
		TutorialGlowInBelly.SetActive (false);
		Tutorial.GetComponent<SpriteRenderer>().sprite = null;
	}

	public void StethoScopeTriggerEnter (GameObject coll)
	{
		if (coll.CompareTag ("BellyCollider")) 
		{
			TutorialGlowInBelly.SetActive (false);
			StartCoroutine (MakeStethoHeartCheckupOn  ());
			Tutorial.GetComponent<SpriteRenderer>().sprite = null;
		}
	}

	public void TubeGelMouseDown ()
	{
		TutorialGlowInBelly.SetActive (true);
		Tutorial.GetComponent<SpriteRenderer>().sprite = TubeGelTutorial;
	}

	public void TubeGelMouseUp ()
	{
		TutorialGlowInBelly.SetActive (false);
		// The rub hint is shown on every release of the tube, not only after the gel has landed.
		HandIconGelRub.SetActive (true);
		Tutorial.GetComponent<SpriteRenderer>().sprite = null;
	}

	public void TubeGelTriggerEnter (GameObject coll)
	{
		if (coll.CompareTag ("BellyCollider")) 
		{
			StartCoroutine (MakeGelTubeActive ());
			
			// The drink face has no timed reset here; it stays until UltraSonoMouseDown sets the
			// face back to NormalFace.
			if (FaceExpressionObj.GetComponent<SpriteRenderer>().sprite == NormalFace) {
				FaceExpressionObj.GetComponent<SpriteRenderer>().sprite = DrinkFace;
				LipsExpressionObj.GetComponent<SpriteRenderer>().sprite = DrinkLips;
			}
			Tutorial.GetComponent<SpriteRenderer>().sprite = null;
		}
	}

	public void UltraSonoMouseDown ()
	{
		TutorialGlowInBelly.SetActive (true);

		HandIconGelRub.SetActive (false);
		// Resets the face unconditionally, clearing the drink face left by the gel step, so the
		// NormalFace check in MakeUltraSonoSystemOn passes and shows the odd face.
		FaceExpressionObj.GetComponent<SpriteRenderer>().sprite = NormalFace;
		LipsExpressionObj.GetComponent<SpriteRenderer>().sprite = NormalLips;
		Tutorial.GetComponent<SpriteRenderer>().sprite = UltraSonotutorial;

	}

	public void UltraSonoMouseUp ()
	{
		TutorialGlowInBelly.SetActive (false);
		Tutorial.GetComponent<SpriteRenderer>().sprite = null;
	}
	
	public void UltraSonoTriggerEnter (GameObject coll)
	{
		if (coll.CompareTag ("BellyCollider")) 
		{
			StartCoroutine (MakeUltraSonoSystemOn ());
			Tutorial.GetComponent<SpriteRenderer>().sprite = null;
		}
	}

	public void BellyColliderForFaceExpressionMouseDown()
	{
		// The laugh starts only from a neutral face and while canPlayLaugh is true, and it reverts
		// after 1.75 s.
		if (FaceExpressionObj.GetComponent<SpriteRenderer>().sprite == NormalFace && canPlayLaugh) {
			SoundManager.instance.PlayBellySound();
			FaceExpressionObj.GetComponent<SpriteRenderer>().sprite = BigSmileyFace;

			LipsExpressionObj.GetComponent<SpriteRenderer>().sprite = BigSmileyLips;
			StartCoroutine (MakeNormalFace (1.75f));
		}
	}

	public void BellyColliderForFaceExpressionMouseDrag()
	{
		HandIconGelRub.SetActive (false);
		// Gel grows only while GelInsideTube is active, which MakeGelTubeActive turns on, and only
		// while its x scale is at most 1.2. The check runs before growing, so the last step can
		// pass 1.2 slightly.
		if ((GelInsideTube.transform.localScale.x <= 1.2f) && GelInsideTube.activeSelf==true) 
		{
			// Each drag call adds smoothDeltaTime × 0.125 on every axis. For example, at 60 fps
			// that is about 0.0021 per call, so growing from 1.0 to past 1.2 takes roughly 96
			// calls, about 1.6 s of rubbing.
			GelInsideTube.transform.localScale += new Vector3 (Time.smoothDeltaTime * 0.125f, Time.smoothDeltaTime * 0.125f, Time.smoothDeltaTime * 0.125f);
		}
	}


	

	/// <summary>
	/// Restores both sprites after the delay without checking what is shown, so any expression set
	/// in the meantime is replaced too.
	/// </summary>
	IEnumerator MakeNormalFace (float timer)
	{
		yield return new WaitForSeconds (timer);
		FaceExpressionObj.GetComponent<SpriteRenderer>().sprite = NormalFace;
		LipsExpressionObj.GetComponent<SpriteRenderer>().sprite = NormalLips;
	}

	
	

	/// <summary>
	/// Timeline: the long wire appears at 0 s, the system at 1.5 s, and the indicator with sound at
	/// 2.25 s. At 6.75 s the sound stops, the congratulations panel replaces the mother, and at
	/// 11.25 s scene index 1 starts loading. This sequence does not call MoveItems.
	/// </summary>
	IEnumerator MakeUltraSonoSystemOn ()
	{
		TutorialGlowInBelly.SetActive(false);
		if (FaceExpressionObj.GetComponent<SpriteRenderer>().sprite == NormalFace) {
			FaceExpressionObj.GetComponent<SpriteRenderer>().sprite = OddFace;
			LipsExpressionObj.GetComponent<SpriteRenderer>().sprite = OddLips;
		}
		GelInsideTube.SetActive (false);
		UltraSonoSmallWire.gameObject.SetActive (false);
		UltraSonoLongWire.SetActive (true);
		yield return new WaitForSeconds (1.5f);
		UltraSonoSystem.SetActive (true);
		yield return new WaitForSeconds (0.75f);
		UltraSonoIndicator.SetActive (true);
		SoundManager.instance.PlayUltraSonoSound();
		yield return new WaitForSeconds (4.5f);
		SoundManager.instance.UltraSonoSound.Stop();
		FaceExpressionObj.GetComponent<SpriteRenderer>().sprite = NormalSmileyFace;
		LipsExpressionObj.GetComponent<SpriteRenderer>().sprite = NormalSmileyLips;
		// Turns off the small wire's parent object, which hides everything grouped under it.
		UltraSonoSmallWire.transform.parent.gameObject.SetActive(false);
		CongratsBabyPanel.SetActive (true);
		// Stores in PlayerPrefs that this scene has been completed.
		PlayerPrefs.SetString ("PlayedClinicScene", "Yes");
		UltraSonoSystem.SetActive (false);	
		UltraSonoLongWire.SetActive (false);
		MomParent.SetActive (false);
		SoundManager.instance.PlayBabyLaughSound ();
		yield return new WaitForSeconds (4.5f);
		Application.LoadLevelAsync (1);

	}

	IEnumerator MakeGelTubeActive ()
	{
		HandIconGelRub.SetActive (true);
		GelInsideTube.SetActive(true);
		yield return new WaitForSeconds (1.5f);
		TubeGel.SetActive (false);
		// Advances the scene 1.5 s after the gel lands, once the tube has been hidden.
		MoveClinicItems.instance.MoveItems();
	}

	/// <summary>
	/// The table stethoscope is hidden and moved back while the check-up system plays the heartbeat
	/// for 3.5 s, then it reappears. Its collider is not re-enabled here, and the face is reset to
	/// normal at the end.
	/// </summary>
	IEnumerator MakeStethoHeartCheckupOn ()
	{ 
		if (FaceExpressionObj.GetComponent<SpriteRenderer>().sprite == NormalFace) {
			FaceExpressionObj.GetComponent<SpriteRenderer>().sprite = BigSmileyFace;
			LipsExpressionObj.GetComponent<SpriteRenderer>().sprite = BigSmileyLips;
		}
		StethoInTable.SetActive (false);
		StethoInTable.GetComponent<BoxCollider2D> ().enabled = false;
		StethoCheckUpSystem.SetActive (true);
		StethoInTable.transform.localPosition = StethoTableInitPos;
		SoundManager.instance.PlayHeartBeatSound ();
		yield return new WaitForSeconds (3.5f);
		SoundManager.instance.HeartBeatSound.Stop ();
		StethoInTable.SetActive (true);
		StethoCheckUpSystem.SetActive (false);
		FaceExpressionObj.GetComponent<SpriteRenderer>().sprite = NormalFace;
		LipsExpressionObj.GetComponent<SpriteRenderer>().sprite = NormalLips;
		MoveClinicItems.instance.MoveItems();
	}

	/// <summary>
	/// The pill is hidden, its collider disabled and its position reset, and none of these are
	/// undone here; the scene advances after 1 s.
	/// </summary>
	IEnumerator MakeMedicinePillEat ()
	{
		MedicinePill.SetActive (false);
		MedicinePill.GetComponent<BoxCollider2D> ().enabled = false;
		MedicinePill.transform.localPosition = MedicinePillInitPos;
		yield return new WaitForSeconds (1f);
		MoveClinicItems.instance.MoveItems();
	}

	/// <summary>
	/// The mask sits on the face for 3.5 s with sound, returns to the cylinder, and 0.75 s later
	/// the smile check runs. canPlayLaugh is restored only at the end, 4.25 s after start.
	/// </summary>
	IEnumerator MakeOxygenMaskActive ()
	{
		OxygenMaskInMouth.SetActive (true);
		OxygenMaskInCylinder.SetActive (false);
		OxygenMaskInCylinder.GetComponent<BoxCollider2D> ().enabled = false;
		OxygenMaskInCylinder.transform.localPosition = OxyMaskCylinInitPos;
		SoundManager.instance.PlayOxygenSound();
		yield return new WaitForSeconds (3.5f);
		SoundManager.instance.OxygenSound.Stop ();
		OxygenMaskInMouth.SetActive (false);

		OxygenMaskInCylinder.SetActive (true);
		yield return new WaitForSeconds (0.75f);;
		if (FaceExpressionObj.GetComponent<SpriteRenderer>().sprite == NormalFace) {
			FaceExpressionObj.GetComponent<SpriteRenderer>().sprite = NormalSmileyFace;
			LipsExpressionObj.GetComponent<SpriteRenderer>().sprite = NormalSmileyLips;
			StartCoroutine (MakeNormalFace (0.75f));
		}
		canPlayLaugh = true;
		MoveClinicItems.instance.MoveItems();
	}

	/// <summary>
	/// ShowBPIndicator runs alongside this coroutine and finishes after nine 0.5 s readings (4.5
	/// s), restoring a normal face. This coroutine waits 5.2 s, so the readings are done before the
	/// Animator stops. Then 0.75 s later the cuff returns to the table, and after another 0.75 s
	/// the smile check usually finds NormalFace.
	/// </summary>
	IEnumerator MakeBPCheck ()
	{
		BPCheckerInTable.SetActive (false);
		BPCheckerInTable.GetComponent<BoxCollider2D> ().enabled = false;
		BPCheckSystem.SetActive (true);
		BPCheckerInTable.transform.localPosition = BPTableInitPos;
		StartCoroutine (ShowBPIndicator ());
		yield return new WaitForSeconds (5.2f);
		BPCheckSystem.GetComponent<Animator> ().enabled = false;
		yield return new WaitForSeconds (0.75f);
		BPCheckerInTable.SetActive (true);
		BPCheckSystem.SetActive (false);
		yield return new WaitForSeconds (0.75f);
		if (FaceExpressionObj.GetComponent<SpriteRenderer>().sprite == NormalFace)
		{
			FaceExpressionObj.GetComponent<SpriteRenderer>().sprite = NormalSmileyFace;
			LipsExpressionObj.GetComponent<SpriteRenderer>().sprite = NormalSmileyLips;
			StartCoroutine (MakeNormalFace (0.75f));
		}
		MoveClinicItems.instance.MoveItems();
	}

	IEnumerator ShowBPIndicator ()
	{
		if (FaceExpressionObj.GetComponent<SpriteRenderer>().sprite == NormalFace) {
			FaceExpressionObj.GetComponent<SpriteRenderer>().sprite = OddFace;
			LipsExpressionObj.GetComponent<SpriteRenderer>().sprite = OddLips;
		}
		SoundManager.instance.PlayTubeSound ();
		// Fixed display values, each shown for 0.5 s before the next replaces it on BPText.
		int BPNumber = 40;
		BPText.text = BPNumber.ToString ();
		yield return new WaitForSeconds (0.5f);
		BPNumber = 80;
		BPText.text = BPNumber.ToString ();
		yield return new WaitForSeconds (0.5f);
		BPNumber = 60;
		BPText.text = BPNumber.ToString ();
		yield return new WaitForSeconds (0.5f);
		BPNumber = 35;
		BPText.text = BPNumber.ToString ();
		yield return new WaitForSeconds (0.5f);
		BPNumber = 61;
		BPText.text = BPNumber.ToString ();
		yield return new WaitForSeconds (0.5f);
		BPNumber = 50;
		BPText.text = BPNumber.ToString ();
		yield return new WaitForSeconds (0.5f);
		BPNumber = 80;
		BPText.text = BPNumber.ToString ();								
		yield return new WaitForSeconds (0.5f);
		BPNumber = 84;
		BPText.text = BPNumber.ToString ();
		yield return new WaitForSeconds (0.5f);
		BPNumber = 90;
		BPText.text = BPNumber.ToString ();
		yield return new WaitForSeconds (0.5f);
		SoundManager.instance.TubeSound.Stop ();
		FaceExpressionObj.GetComponent<SpriteRenderer>().sprite = NormalFace;
		LipsExpressionObj.GetComponent<SpriteRenderer>().sprite = NormalLips;
	}

	IEnumerator MakeChairVibrateOff()
	{
		// Stops the chair animation 2 s after the click that started it.
		yield return new WaitForSeconds (2f);
		Chair.GetComponent<Animator> ().enabled = false;
	}

	public void BackButtonMouseDown ()
	{
		SoundManager.instance.PlayButtonSound ();
		// Returns to build scene index 1 without waiting for any running clinic coroutine.
		Application.LoadLevelAsync (1);
	}

	public void TestMouseDown ()
	{
		
	}
	
	public void TestMouseUp ()
	{
		
	}
	
	public void TestMouseDrag ()
	{
		
	}

}
