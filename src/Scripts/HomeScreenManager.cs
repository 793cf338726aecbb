/*
 * Runs the home and kitchen scene as a set of touch handlers: `Start` fades in on the home view,
 * and each `...MouseDown`, `...MouseUp` and `...TriggerEnter` method reacts to one dragged or
 * tapped object. Feeding the cake or pill and switching off the music player each add to a shared
 * counter, and on the third one a hand icon points at the fruit basket. Tapping the basket swaps
 * to the kitchen view. There every fruit dropped into the machine reveals one sliced fruit, and
 * after the last one the machine and the juice glass become tappable. Drinking ends the scene with
 * a check-up panel. Face and lip sprites are shared across handlers, and most reactions only
 * change them while the face shows `NormalFace`.
 */
using UnityEngine;
using System.Collections;

public class HomeScreenManager : MonoBehaviour {
	public GameObject HeadPhoneOnTable;
	public GameObject iPodOnTable;
	public GameObject HeadPhoneOnBelly;

	public GameObject iPodSystemPanel;

	public GameObject CakePastryOnTable;
	public GameObject MedicinePill;

	public GameObject iPodNextPressed;
	public GameObject iPodBackPressed;

	public GameObject iPodVolumeUpPressed;
	public GameObject iPodVolumeDownPressed;
	public GameObject[] VolumeBar;

	public GameObject[] Fruits;
	public GameObject JuiceInMachine;
	public GameObject GlassParent;
	public GameObject JuiceInGlass;
	public GameObject JuiceLid;
	public GameObject GlassDrink;
	public GameObject MixtureMachineParent;

	public GameObject HomeScreenBG;
	public GameObject KitchenScreenBG;

	public GameObject TableStaffs;
	public GameObject KitchenStaffs;

	public GameObject MomInHome;
	public GameObject MomInKitchen;

	public GameObject Lips;
	public Vector3 GlassParentDrinkpos;

	public BoxCollider2D FruitBasketCollider;
	public GameObject FadeInOut;

	public GameObject AppleInHand;

	public GameObject HandIconJuiceGlass;

	public GameObject TutorialGlowInBelly;
	public GameObject TutorialGlowInMouth;
	public GameObject TutorialGlowInJuiceMachine;

	//FaceExpression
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

	public GameObject HandIcon;
	public GameObject NeedCheckUpPanel;
	public GameObject ClosedEye;

	public GameObject[] SlicedFruits;

	public Vector3 HandIconOnBasketPos;
	public Vector3 HandIconOnMixtureMachinePos;

	public GameObject Tutorial;
	public Sprite MedicinePillTutorial;
	public Sprite CakePastryTutorial;
	public Sprite HeadPhoneTutorial;
	public Sprite FruitInBasketTutorial;

	/// <summary>
	/// Local positions saved in `Start` so that each dragged item can be put back on the table
	/// after it has been eaten or used.
	/// </summary>
	private Vector3 CakePastryInitPos;
	private Vector3 MedicinePillInitPos;
	private Vector3 HeadPhoneOnTableInitPos;


	/// <summary>
	/// Index of the next entry in `SlicedFruits` to reveal; it only grows, so `SlicedFruits` needs
	/// at least as many entries as `Fruits`.
	/// </summary>
	private int FruitCount;
	/// <summary>
	/// Counts cake feeds that smiled, pill feeds, and player switch-offs. It is reset to 0 once it
	/// reaches 3, so every third such action brings the basket hint back.
	/// </summary>
	private int HandIconOnBasketEnablerCount;

	/// <summary>
	/// Written as a coroutine so the fade overlay can stay visible for two seconds before its
	/// animator is stopped and it is hidden.
	/// </summary>
	IEnumerator Start() {
		FadeInOut.SetActive (true);
		HomeScreenBG.SetActive (true);
		KitchenScreenBG.SetActive (false);
		TableStaffs.SetActive (true);
		KitchenStaffs.SetActive (false);
		MomInHome.SetActive (true);
		MomInKitchen.SetActive (false);
		CakePastryInitPos = CakePastryOnTable.transform.localPosition;
		MedicinePillInitPos = MedicinePill.transform.localPosition;
		HeadPhoneOnTableInitPos = HeadPhoneOnTable.transform.localPosition;
		yield return new WaitForSeconds(2);
		FadeInOut.GetComponent<Animator> ().enabled = false;
		FadeInOut.SetActive (false);
	}

	/// <summary>
	/// Moves the hand icon onto the basket every time, but shows it only while the home view is up;
	/// the counter is reset either way.
	/// </summary>
	void EnableHandIconOnbasket(){
		HandIcon.transform.localPosition = HandIconOnBasketPos;
		if (MomInHome.activeSelf) {
			HandIcon.SetActive (true);
		}
		HandIconOnBasketEnablerCount = 0;
	}

	public void HeadPhoneMouseDown(){
		TutorialGlowInBelly.SetActive (true);
		Tutorial.GetComponent<SpriteRenderer> ().sprite = HeadPhoneTutorial;
	}

	public void HeadPhoneMouseUp(){
		TutorialGlowInBelly.SetActive (false);
		Tutorial.GetComponent<SpriteRenderer> ().sprite = null;
	}

	public void HeadPhoneMouseDrag(){

	}

	public void HeadPhoneCollisionEnter(){

	}

	/// <summary>
	/// Only a drop on the belly collider starts the player; a drop anywhere else leaves the glow
	/// and tutorial sprite as the mouse-up handler left them.
	/// </summary>
	public void HeadPhoneTriggerEnter(GameObject coll){
		
		if(coll.CompareTag("BellyCollider")){
			TutorialGlowInBelly.SetActive (false);
			StartCoroutine(MakeiPodSystemOn());
			Tutorial.GetComponent<SpriteRenderer> ().sprite = null;
		}
	}

	public void CakePastryMouseDown(){
		TutorialGlowInMouth.SetActive (true);
		Tutorial.GetComponent<SpriteRenderer> ().sprite = CakePastryTutorial;
	}

	public void CakePastryMouseUp(){
		TutorialGlowInMouth.SetActive (false);
		Tutorial.GetComponent<SpriteRenderer> ().sprite = null;
	}

	public void CakePastryMouseDrag(){

	}

	public void CakePastryTriggerEnter(GameObject coll){
		// Eating always runs, but the smile, its 0.75 s reset and the basket counter only happen
		// when the face is neutral. A cake fed while another expression is showing does not count
		// toward the hint.
		if(coll.CompareTag("FaceCollider")){
			TutorialGlowInMouth.SetActive (false);
			StartCoroutine(MakeCakePastryEat());
			if(FaceExpressionObj.GetComponent<SpriteRenderer>().sprite == NormalFace){
				FaceExpressionObj.GetComponent<SpriteRenderer>().sprite = NormalSmileyFace;
				LipsExpressionObj.GetComponent<SpriteRenderer>().sprite = NormalSmileyLips;
				StartCoroutine(MakeNormalFace(0.75f));
				HandIconOnBasketEnablerCount++;
				if(HandIconOnBasketEnablerCount >= 3){
					EnableHandIconOnbasket();
				}
			}
			Tutorial.GetComponent<SpriteRenderer> ().sprite = null;
		}
	}

	public void MedicinePillMouseDown(){
		TutorialGlowInMouth.SetActive (true);
		Tutorial.GetComponent<SpriteRenderer> ().sprite = MedicinePillTutorial;
	}

	public void MedicinePillMouseUp(){
		TutorialGlowInMouth.SetActive (false);
		Tutorial.GetComponent<SpriteRenderer> ().sprite = null;
	}

	public void MedicinePillMouseDrag(){

	}

	public void MedicinePillTriggerEnter(GameObject coll){
		if(coll.CompareTag("FaceCollider")){
			
			// The pill only takes effect while the shared "CurrentTriggerToolName" key reads
			// "MedicinePillToEat". It is set to "none" at once, so later face triggers are ignored
			// until the key is set again. Unlike the cake, the counter goes up here whatever face
			// is showing.
			if (PlayerPrefs.GetString ("CurrentTriggerToolName") == "MedicinePillToEat") {
				PlayerPrefs.SetString("CurrentTriggerToolName","none");
				SoundManager.instance.PlayMedicinePillSound ();
				TutorialGlowInMouth.SetActive (false);
				StartCoroutine(MakeMedicinePillEat());
				if(FaceExpressionObj.GetComponent<SpriteRenderer>().sprite == NormalFace){
					FaceExpressionObj.GetComponent<SpriteRenderer>().sprite = OddFace;
					LipsExpressionObj.GetComponent<SpriteRenderer>().sprite = OddLips;
					StartCoroutine(MakeNormalFace(0.75f));
				}
				HandIconOnBasketEnablerCount++;
				if(HandIconOnBasketEnablerCount >= 3){
					EnableHandIconOnbasket();
				}
				Tutorial.GetComponent<SpriteRenderer> ().sprite = null;		
			}
		}
	}

	public void iPodNextMouseDown(){
		iPodNextPressed.SetActive (true);
		SoundManager.instance.PlayRhymesSound (1);
	}

	public void iPodNextMouseUp(){
		iPodNextPressed.SetActive (false);
	}

	public void iPodPreviousMouseDown(){
		iPodBackPressed.SetActive (true);
		SoundManager.instance.PlayRhymesSound (-1);
	}

	public void iPodPreviousMouseUp(){
		iPodBackPressed.SetActive (false);
	}

	public void iPodVolumeUpMouseDown(){
		iPodVolumeUpPressed.SetActive (true);
		// Each press moves the volume by 0.2 and the bars are rebuilt from the new value. Example:
		// 0.4 becomes 0.6, and 0.6 / 0.2 rounds to 3, so bars 0 to 3 are lit (four bars, because
		// the loop bound is inclusive).
		SoundManager.instance.RhymesSound.volume += 0.2f;
		int VolumeVisible = Mathf.RoundToInt(SoundManager.instance.RhymesSound.volume/0.2f);

		foreach(GameObject VolumeBarObj in VolumeBar){
			VolumeBarObj.SetActive(false);
		}

		for(int a = 0; a <= VolumeVisible; a++){
			VolumeBar[a].SetActive(true);
		}

	}

	public void iPodVolumeUpMouseUp(){
		iPodVolumeUpPressed.SetActive (false);
	}

	public void iPodVolumeDownMouseDown(){
		iPodVolumeDownPressed.SetActive (true);
		// Same rebuild as volume up: 0.6 becomes 0.4, which rounds to 2, so bars 0 to 2 are lit.
		SoundManager.instance.RhymesSound.volume -= 0.2f;
		int VolumeVisible = Mathf.RoundToInt(SoundManager.instance.RhymesSound.volume/0.2f);

		foreach(GameObject VolumeBarObj in VolumeBar){
			VolumeBarObj.SetActive(false);
		}

		for(int a = 0; a <= VolumeVisible; a++){
			VolumeBar[a].SetActive(true);
		}
	}

	public void iPodVolumeDownMouseUp(){
		iPodVolumeDownPressed.SetActive (false);
	}

	public void iPodStopMouseDown(){
		StartCoroutine (MakeiPodSystemOff ());
	}

	public void FruitMouseDown(){
		TutorialGlowInJuiceMachine.SetActive (true);
		Tutorial.GetComponent<SpriteRenderer> ().sprite = FruitInBasketTutorial;
	}

	public void FruitMouseUp(){
		TutorialGlowInJuiceMachine.SetActive (false);
		Tutorial.GetComponent<SpriteRenderer> ().sprite = null;
	}

	public void FruitTriggerEnter(GameObject coll){
		if(coll.CompareTag("MixtureMachine")){
			// Hides whichever object has the name stored under "CurrentToolName", meaning the
			// fruit that was just dropped; the machine step is then delayed by one short
			// coroutine.
			GameObject.Find(PlayerPrefs.GetString("CurrentToolName")).SetActive(false);
			TutorialGlowInJuiceMachine.SetActive (false);
			StartCoroutine(MakeJuiceInMachine(coll));
		}
		// Runs on every trigger, so touching anything clears the tutorial hint.
		Tutorial.GetComponent<SpriteRenderer> ().sprite = null;
	}

	/// <summary>
	/// Only reachable after `MakeJuiceInMachine` has finished every fruit and turned the machine
	/// collider back on. That collider is switched off again here so the pour sequence cannot start
	/// twice.
	/// </summary>
	public void MixtureMachineMouseDown(){
		HandIcon.SetActive (false);
		foreach (GameObject SlicedFruitObj in SlicedFruits) {
			SlicedFruitObj.SetActive (false);
		}
		MixtureMachineParent.GetComponent<Animator> ().enabled = true;
		MixtureMachineParent.GetComponent<Animator> ().SetBool ("TouchedOnMixture", true);
		MixtureMachineParent.GetComponent<BoxCollider2D> ().enabled = false;
		GlassParent.GetComponent<Animator> ().enabled = true;
		StartCoroutine (EnableGlassToDrink ());
	}

	/// <summary>
	/// Switches every view group from home to kitchen and replays the fade. The hand icon is moved
	/// to the machine now but stays hidden until the juice is ready.
	/// </summary>
	public void FruitBasketMouseDown(){
		SoundManager.instance.PlayButtonSound ();
		FadeInOut.GetComponent<Animator> ().enabled = true;
		FadeInOut.SetActive (true);
		HomeScreenBG.SetActive (false);
		KitchenScreenBG.SetActive (true);
		TableStaffs.SetActive (false);
		KitchenStaffs.SetActive (true);
		MomInHome.SetActive (false);
		MomInKitchen.SetActive (true);
		HandIcon.SetActive (false);
		HandIcon.transform.localPosition = HandIconOnMixtureMachinePos;
	}

	public void JuiceGlassMouseDown(){
		Debug.Log ("DD");
		TutorialGlowInMouth.SetActive (true);
		GlassParent.GetComponent<Animator> ().enabled = false;
		JuiceInGlass.GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 1f);
		// Shrinks the glass while it is held. `MakeJuiceGlassBigger` multiplies by 1.43 on
		// release, and 0.7 × 1.43 ≈ 1.001, which brings back the size it had before.
		GlassParent.transform.localScale *= 0.7f;
		// Unity objects test false once destroyed. After `JuiceGlassTriggerEnter` has destroyed
		// the hand icon, this check keeps later presses from touching it.
		if (HandIconJuiceGlass) {
			HandIconJuiceGlass.SetActive (false);
		}
	}

	public void JuiceGlassMouseUp(){
		TutorialGlowInMouth.SetActive (false);
		StartCoroutine (MakeJuiceGlassBigger ());
		if (HandIconJuiceGlass) {
			HandIconJuiceGlass.SetActive (true);
		}
	}

	public void JuiceGlassTriggerEnter(GameObject coll){
		Debug.Log ("JuiceFace");
		if (coll.CompareTag ("FaceCollider")) {
			TutorialGlowInMouth.SetActive (false);
			// Turning off dragging here also stops `MakeJuiceGlassBigger` from re-enlarging the
			// glass when the mouse-up that follows this drop arrives.
			GlassParent.GetComponent<ToolButton> ().Draggable = false;
			Debug.Log("JuiceFace121212");
			Destroy(HandIconJuiceGlass.gameObject);
			StartCoroutine(DrinkJuice());
				
				
		}
	}

	public void AppleInHandMouseDown(){
		StartCoroutine (MakeAppleDisappear ());
		// The apple always disappears for 1.5 s, but the drinking face is only shown when no other
		// expression is active.
		if(FaceExpressionObj.GetComponent<SpriteRenderer>().sprite == NormalFace){
			FaceExpressionObj.GetComponent<SpriteRenderer>().sprite = DrinkFace;
			LipsExpressionObj.GetComponent<SpriteRenderer>().sprite = DrinkLips;
			StartCoroutine(MakeNormalFace(0.75f));
		}
	}

	public void BellyColliderForFaceExpressionMouseDown(){
		if(FaceExpressionObj.GetComponent<SpriteRenderer>().sprite == NormalFace){
			SoundManager.instance.PlayBellySound ();
			FaceExpressionObj.GetComponent<SpriteRenderer>().sprite = BigSmileyFace;
			LipsExpressionObj.GetComponent<SpriteRenderer>().sprite = BigSmileyLips;
			StartCoroutine(MakeNormalFace(1.75f));
		}
	}

	public void TestMouseDown(){
	}

	public void TestMouseUp(){
	}

	public void TestMouseDrag(){
	}

	public void BackButtonMouseDown(){
		SoundManager.instance.PlayButtonSound();
		// Music from the player stopped the background track in `MakeiPodSystemOn`, so it is
		// restarted before leaving if the headphones are still on.
		if (HeadPhoneOnBelly.activeSelf) {
			SoundManager.instance.PlayBackgroundMusic ();
		}
		
		// Scene 1 is loaded from the home view and scene 2 from the kitchen view.
		if (MomInHome.activeSelf) {
			Application.LoadLevelAsync (1);
		} else {
			Application.LoadLevelAsync (2);
		}
	}

	public void PlayButtonMouseDown(){
		SoundManager.instance.PlayButtonSound();
		Application.LoadLevelAsync (3);
	}

	/// <summary>
	/// Every temporary expression goes through this coroutine. Overlapping calls are not cancelled,
	/// so the earliest timer to run out restores the neutral face.
	/// </summary>
	IEnumerator MakeNormalFace(float timer){
		ClosedEye.SetActive (false);
		yield return new WaitForSeconds (timer);
		FaceExpressionObj.GetComponent<SpriteRenderer>().sprite = NormalFace;
		LipsExpressionObj.GetComponent<SpriteRenderer>().sprite = NormalLips;
	}

	IEnumerator MakeAppleDisappear(){
		SoundManager.instance.PlayAppleEatSound ();
		AppleInHand.SetActive (false);
		AppleInHand.GetComponent<BoxCollider2D> ().enabled = false;
		yield return new WaitForSeconds (1.5f);
		AppleInHand.SetActive (true);
		AppleInHand.GetComponent<BoxCollider2D> ().enabled = true;
	}

	IEnumerator MakeiPodSystemOn(){
		SoundManager.instance.BackGroundMusic.Stop ();
		FaceExpressionObj.GetComponent<SpriteRenderer>().sprite = NormalSmileyFace;
		LipsExpressionObj.GetComponent<SpriteRenderer>().sprite = NormalSmileyLips;
		iPodSystemPanel.GetComponent<Animator>().SetBool("SwitchOff",false);
		HeadPhoneOnTable.SetActive (false);
		iPodOnTable.SetActive (false);
		HeadPhoneOnBelly.SetActive (true);
		iPodSystemPanel.SetActive (true); 
		SoundManager.instance.PlayRhymesSound (0);
		HeadPhoneOnTable.transform.localPosition = HeadPhoneOnTableInitPos;
		HeadPhoneOnTable.GetComponent<SpriteRenderer>().sortingOrder = -10;
		// The basket is disabled while music plays, so the kitchen cannot be entered until
		// `MakeiPodSystemOff` re-enables it. The headphones are reset and sorted behind others
		// while hidden.
		FruitBasketCollider.enabled = false;
		yield return new WaitForSeconds (0.75f);
	}

	IEnumerator MakeiPodSystemOff(){
		SoundManager.instance.PlayBackgroundMusic ();
		FaceExpressionObj.GetComponent<SpriteRenderer>().sprite = NormalFace;
		LipsExpressionObj.GetComponent<SpriteRenderer>().sprite = NormalLips;
		iPodSystemPanel.GetComponent<Animator>().SetBool("SwitchOff",true);
		HeadPhoneOnBelly.SetActive (false);
		SoundManager.instance.RhymesSound.Stop ();
		// The panel's "SwitchOff" animation gets 0.5 s before the panel is hidden and the table
		// items return; the counter step waits another 0.5 s.
		yield return new WaitForSeconds (0.5f);
		HeadPhoneOnTable.SetActive (true);
		iPodOnTable.SetActive (true);
		FruitBasketCollider.enabled = true;
		iPodSystemPanel.SetActive (false); 
		yield return new WaitForSeconds (0.5f);
		HandIconOnBasketEnablerCount++;
		if(HandIconOnBasketEnablerCount >= 3){
			EnableHandIconOnbasket();
		}
	}

	IEnumerator MakeCakePastryEat(){
		// The cake is hidden and snapped back to its saved spot, then reappears on the table after
		// the eating sound.
		CakePastryOnTable.SetActive (false);
		CakePastryOnTable.transform.localPosition = CakePastryInitPos;
		yield return new WaitForSeconds (0.75f);
		SoundManager.instance.PlayDeliciousVoiceSound ();
		CakePastryOnTable.SetActive (true);
	}

	IEnumerator MakeMedicinePillEat(){
		MedicinePill.SetActive (false);
		MedicinePill.transform.localPosition = MedicinePillInitPos;
		yield return new WaitForSeconds (0.75f);
		MedicinePill.SetActive (true);
	}

	IEnumerator MakeJuiceInMachine(GameObject Mixture){
		// The one-frame-scale delay runs before the fruit index is read. Example with 3 fruits:
		// the drops reveal slices 0, 1 and 2, and the third drop makes `FruitCount` 3, which
		// reaches `Fruits.Length` and starts juicing.
		yield return new WaitForSeconds(0.05f);
		Debug.Log (FruitCount);
		SlicedFruits [FruitCount].SetActive (true);
		SoundManager.instance.PlayTickSound ();
		FruitCount++;
		if (FruitCount >= Fruits.Length) {
			SoundManager.instance.PlayMixtureMachineSound ();
			Debug.Log ("StartJuicing");
			JuiceLid.SetActive (true);
			Debug.Log ("Here");
			Vector3 TargetScale = new Vector3(JuiceInMachine.transform.localScale.x, 0.66f, JuiceInMachine.transform.localScale.z);
			Debug.Log ("Here");
			JuiceInMachine.transform.localScale = TargetScale;
			// Clears the rotation on the machine's parent, then hides the last slice so the raised
			// juice level and lid take its place.
			Mixture.transform.parent.gameObject.transform.localEulerAngles = Vector3.zero;
			SlicedFruits[SlicedFruits.Length - 1].SetActive (false);
			yield return new WaitForSeconds (1f);
			Debug.Log ("Here");
			GlassParent.SetActive (true);
			SoundManager.instance.MixtureMachineSound.Stop ();
			HandIcon.SetActive (true);
			// Re-enables the machine so a tap on it can start `MixtureMachineMouseDown`.
			MixtureMachineParent.GetComponent<BoxCollider2D> ().enabled = true;
		}
	}

	IEnumerator EnableGlassToDrink(){
		// Waits 1 s, plays the pour sound for 3 s, then makes the glass tappable and shows its
		// hand icon.
		yield return new WaitForSeconds(1f);
		SoundManager.instance.PlayJuicePourSound ();
		yield return new WaitForSeconds(3f);
		SoundManager.instance.JuicePourSound.Stop ();
		GlassParent.GetComponent<BoxCollider2D> ().enabled = true;
		HandIconJuiceGlass.SetActive (true);
	}

	IEnumerator MakeJuiceGlassBigger(){
		// The short wait lets a face trigger from the same drop set `Draggable` to false first, so
		// a glass that has been drunk is not enlarged.
		yield return new WaitForSeconds(0.05f);
		if (GlassParent.GetComponent<ToolButton> ().Draggable) {
			GlassParent.transform.localScale *= 1.43f;
		}
	}

	IEnumerator DrinkJuice(){
		yield return new WaitForSeconds(0.05f);
		Debug.Log ("Drinks");
		FaceExpressionObj.GetComponent<SpriteRenderer>().sprite = DrinkFace;
		LipsExpressionObj.GetComponent<SpriteRenderer>().sprite = DrinkLips;
		Lips.GetComponent<Animator> ().enabled = true;
		SoundManager.instance.PlayJuiceDrinkSound ();
		GlassDrink.SetActive (true);
		GlassParent.SetActive (false);
		yield return new WaitForSeconds (2f);
		yield return new WaitForSeconds (0.5f);
		// After 2.5 s the "PlayedHomeScene" key is saved as "Yes", the kitchen items are hidden
		// and the check-up panel is shown.
		PlayerPrefs.SetString("PlayedHomeScene","Yes");
		GlassDrink.SetActive (false);
		AppleInHand.SetActive (false);
		NeedCheckUpPanel.SetActive (true);
		KitchenStaffs.SetActive (false);
		SoundManager.instance.JuiceDrinkSound.Stop ();
		FaceExpressionObj.GetComponent<SpriteRenderer>().sprite = NormalSmileyFace;
		LipsExpressionObj.GetComponent<SpriteRenderer>().sprite = NormalSmileyLips;
	}
}
