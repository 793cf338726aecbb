/*
 * Runs a baby-care scene by switching scene objects on and off, playing clips through
 * SoundManager.instance and swapping the tutorial sprite in response to press, release and trigger
 * callbacks. The babyCondition field gates those actions. Tissue and diaper actions start only
 * from none, mouth piece and milk are accepted only from none, and the coroutines put the state
 * back to none when their timed sequences end. Four flags record the tissue, toy, milk and powder
 * tasks, and setting one while all four are true opens the completion panel half a second later.
 * Start records the icon positions that the coroutines later restore, so it must run before any
 * icon is consumed.
 */
using UnityEngine;

public class BabyManager : MonoBehaviour
{
    public GameObject CryingFace;
    public GameObject WetNappy;
    public GameObject BabyCryOnly;

    public GameObject ClosedEye;
    public GameObject NormalFaceExpression;
    public GameObject OddFaceEXpression;
    public GameObject DrinkMilkExpression;

    public GameObject EffectOnNappy;
    public GameObject HappyEffect;
    public GameObject PowderEffect;

    public GameObject NormalNappyIcon;
    public GameObject MouthPieceIcon;
    public GameObject MilkBottleIcon;
    public GameObject PowderIcon;

    public GameObject GlowOnNappy;
    public GameObject GlowInMouth;

    public GameObject MouthPieceOnMouth;
    public GameObject MilkBottleOnMouth;

    public GameObject Toy;
    public GameObject ToyInHand;
    public Sprite[] Toys;

    public GameObject GameCompletePanel;
    public GameObject BackButton;

    public GameObject Tutorial;

    public Sprite MilkTutorial;
    public Sprite DiaperTutorial;
    public Sprite MouthPiecetutorial;
    public Sprite NapkinTutorial;
    public Sprite PowderTutorial;

    /// <summary>
    /// Index of the next sprite in Toys to show on Toy. It wraps to 0 once it reaches Toys.Length.
    /// </summary>
    int count;

    /// <summary>
    /// Re-resolved by name on every eye-water stay callback, not cached between calls.
    /// </summary>
    GameObject CurrentEyeWater;

    /// <summary>
    /// Local positions captured in Start. Each consumed icon is snapped back here while hidden, so
    /// it reappears at its starting spot.
    /// </summary>
    Vector3 NormalNappyInitPos;
    Vector3 MouthPieceIconInitPos;
    Vector3 MilkBottleIconInitPos;

    /// <summary>
    /// Completion flags. This class only ever sets them to true.
    /// </summary>
    bool OnPowder;
    bool OnMilk;
    bool OnToy;
    bool OnTissue;

    int ObjectUsedCount;

    /// <summary>
    /// Starts as none, the enum's first value.
    /// </summary>
    BabyCondition babyCondition;

    /// <summary>
    /// Crying comes from the tissue press and ChangeDiaper from the diaper press. MouthPiece and
    /// DrinkMilk are held only for the length of their coroutines.
    /// </summary>
    enum BabyCondition
    {
        none,
        ChangeDiaper,
        Crying,
        MouthPiece,
        DrinkMilk,
    }

    void Start()
    {

        NormalNappyInitPos = NormalNappyIcon.transform.localPosition;
        MouthPieceIconInitPos = MouthPieceIcon.transform.localPosition;
        MilkBottleIconInitPos = MilkBottleIcon.transform.localPosition;

        SoundManager.instance.PlayBabyLaughSound();
        StartCoroutine(MakeEyesClose());
    }

    public void TissueMouseDown()
    {

        // A new crying spell begins only from none, so pressing the tissue during a mouth piece,
        // milk or diaper sequence leaves that sequence alone. The tutorial sprite below is shown
        // in every case.
        if (babyCondition == BabyCondition.none)
        {
            babyCondition = BabyCondition.Crying;

            MouthPieceOnMouth.SetActive(false);
            SoundManager.instance.PlayBabyCrySound();
            SoundManager.instance.BabyLaughSound.Stop();
            // Tears that were wiped almost fully away are made opaque again, so each new crying
            // spell starts with visible tears. Partly wiped tears keep their current alpha.
            if (CryingFace.transform.GetChild(0).GetComponent<SpriteRenderer>().color.a <= 0.02f)
            {
                CryingFace.transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            }
            if (CryingFace.transform.GetChild(1).GetComponent<SpriteRenderer>().color.a <= 0.02f)
            {
                CryingFace.transform.GetChild(1).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            }
            CryingFace.SetActive(true);
        }
        Tutorial.GetComponent<SpriteRenderer>().sprite = NapkinTutorial;
    }

    public void TissueMouseUp()
    {
        Tutorial.GetComponent<SpriteRenderer>().sprite = null;
        // Both tear sprites must be at or below 0.25 alpha, meaning wiped by at least three
        // quarters, while the state is Crying. Otherwise releasing the tissue changes nothing.
        if (CryingFace.transform.GetChild(0).GetComponent<SpriteRenderer>().color.a <= 0.25f)
        {


            if (CryingFace.transform.GetChild(1).GetComponent<SpriteRenderer>().color.a <= 0.25f && babyCondition == BabyCondition.Crying)
            {

                if (babyCondition == BabyCondition.Crying)
                    babyCondition = BabyCondition.none;


                // While the wet nappy is shown, the cry clip keeps playing and no happy effect
                // starts.
                if (!WetNappy.activeSelf)
                {
                    SoundManager.instance.BabyCrySound.Stop();
                    SoundManager.instance.PlayBabyLaughSound();
                    StartCoroutine(MakeHappy());
                }



                CryingFace.SetActive(false);
                OnTissue = true;
                if (OnPowder && OnToy && OnTissue && OnMilk)
                {
                    StartCoroutine(MakeGameCompletePanelOn());
                }
            }
        }
    }

    /// <summary>
    /// Called on every stay tick while a tool overlaps an eye-water trigger. Each call removes 0.5
    /// × smoothDeltaTime of alpha, so taking a tear from 1 to the 0.25 threshold needs about 1.5
    /// seconds of contact.
    /// </summary>
    public void EyeWaterTriggerStay(GameObject coll)
    {
        if (coll.CompareTag("TissueSingle"))
        {
            // The PlayerPrefs key "CurrentTriggerToolName" must already hold the name of an active
            // tear object when this runs.
            CurrentEyeWater = GameObject.Find(PlayerPrefs.GetString("CurrentTriggerToolName"));

            CurrentEyeWater.GetComponent<SpriteRenderer>().color -= new Color(0, 0, 0, Time.smoothDeltaTime * 0.5f);

            Tutorial.GetComponent<SpriteRenderer>().sprite = null;
        }

    }

    public void DiaperMouseDown()
    {
        if (babyCondition == BabyCondition.none)
        {
            // The nappy glow and wet nappy appear, and DiaperTriggerEnter only reacts while the
            // state stays ChangeDiaper.
            babyCondition = BabyCondition.ChangeDiaper;
            SoundManager.instance.PlayBabyCrySound();
            SoundManager.instance.BabyLaughSound.Stop();
            CryingFace.SetActive(false);
            BabyCryOnly.SetActive(true);
            MouthPieceOnMouth.SetActive(false);
            WetNappy.SetActive(true);
            GlowOnNappy.SetActive(true);
        }
        Tutorial.GetComponent<SpriteRenderer>().sprite = DiaperTutorial;
    }

    public void DiaperTriggerEnter(GameObject coll)
    {

        // Contact with the nappy collider counts only during ChangeDiaper, so dragging the nappy
        // at any other time does nothing.
        if (coll.CompareTag("NappyCollider") && babyCondition == BabyCondition.ChangeDiaper)
        {
            SoundManager.instance.PlayBabyLaughSound();
            SoundManager.instance.BabyCrySound.Stop();
            GlowOnNappy.SetActive(false);
            StartCoroutine(ChangeDiaper());
            Tutorial.GetComponent<SpriteRenderer>().sprite = null;
        }
    }

    public void MouthPieceMouseDown()
    {

        // The glow marks the mouth as the drop target, and the icon's first child is hidden until
        // release.
        GlowInMouth.SetActive(true);
        MouthPieceIcon.transform.GetChild(0).gameObject.SetActive(false); ;
        Tutorial.GetComponent<SpriteRenderer>().sprite = MouthPiecetutorial;

    }

    public void MouthPieceMouseUp()
    {
        GlowInMouth.SetActive(false);
        MouthPieceIcon.transform.GetChild(0).gameObject.SetActive(true);
        Tutorial.GetComponent<SpriteRenderer>().sprite = null;
    }

    public void MouthPieceTriggerEnter(GameObject coll)
    {

        // Accepted only from none. MakeMouthPieceAvailable then holds MouthPiece for 3.5 seconds,
        // which blocks the tissue, diaper and milk actions.
        if (coll.CompareTag("FaceCollider") && babyCondition == BabyCondition.none)
        {

            GlowInMouth.SetActive(false);

            StartCoroutine(MakeMouthPieceAvailable());

            Tutorial.GetComponent<SpriteRenderer>().sprite = null;

        }

    }

    /// <summary>
    /// Cycles through the toys. For example, with three sprites and count 0, Toy shows Toys[0], the
    /// hand shows Toys[2] and count becomes 1. The next press shows Toys[1] with Toys[0] in hand.
    /// </summary>
    public void ToyMouseDown()
    {
        if (count >= Toys.Length)
        {
            count = 0;
        }
        Toy.GetComponent<SpriteRenderer>().sprite = Toys[count];

        if ((count - 1) >= 0)
        {
            ToyInHand.GetComponent<SpriteRenderer>().sprite = Toys[count - 1];
        }
        else
        {
            ToyInHand.GetComponent<SpriteRenderer>().sprite = Toys[Toys.Length - 1];
        }
        count++;

        // The laugh plays only when no cry is playing, so a toy press does not cover up a crying
        // sequence.
        if (!SoundManager.instance.BabyCrySound.isPlaying)
        {
            SoundManager.instance.PlayBabyLaughSound();
            StartCoroutine(ChangeFaceToOdd());
        }
        OnToy = true;
        if (OnPowder && OnToy && OnTissue && OnMilk)
        {
            StartCoroutine(MakeGameCompletePanelOn());
        }
    }

    public void MilkMouseDown()
    {
        // Same glow target as the mouth piece, with the milk tutorial instead.
        GlowInMouth.SetActive(true);
        Tutorial.GetComponent<SpriteRenderer>().sprite = MilkTutorial;

    }

    public void MilkMouseUp()
    {

        GlowInMouth.SetActive(false);
        Tutorial.GetComponent<SpriteRenderer>().sprite = null;

    }

    public void MilkTriggerEnter(GameObject coll)
    {

        // Milk is accepted only from none, and OnMilk is set only when it is accepted.
        if (coll.CompareTag("FaceCollider") && babyCondition == BabyCondition.none)
        {

            GlowInMouth.SetActive(false);

            StartCoroutine(MakeDrinkMilk());

            Tutorial.GetComponent<SpriteRenderer>().sprite = null;

            OnMilk = true;
        }
        // This check sits outside the acceptance test, so any milk contact re-checks completion.
        if (OnPowder && OnToy && OnTissue && OnMilk)
        {
            StartCoroutine(MakeGameCompletePanelOn());
        }
    }

    public void PowderMouseDown()
    {

        SoundManager.instance.PlayPowderSound();
        PowderEffect.SetActive(true);
        // The powder icon tilts to 120° while held and returns to 30° on release.
        PowderIcon.transform.localEulerAngles = new Vector3(0, 0, 120);
        Tutorial.GetComponent<SpriteRenderer>().sprite = PowderTutorial;

    }

    public void PowderMouseUp()
    {
        SoundManager.instance.PowderSound.Stop();
        PowderEffect.SetActive(false);
        PowderIcon.transform.localEulerAngles = new Vector3(0, 0, 30);
        // Any release of the powder counts, whatever was under it.
        OnPowder = true;
        if (OnPowder && OnToy && OnTissue && OnMilk)
        {
            StartCoroutine(MakeGameCompletePanelOn());
        }

        Tutorial.GetComponent<SpriteRenderer>().sprite = null;

    }

    public void BackButtonMouseDown()
    {
        SoundManager.instance.PlayButtonSound();
        SoundManager.instance.BabyCrySound.Stop();
        // Loads the scene at build index 1 asynchronously and stops the cry clip first so it does
        // not carry over.
        Application.LoadLevelAsync(1);
    }

    /// <summary>
    /// Loops every 3 seconds by starting a fresh copy of itself. It blinks for 0.2 seconds only
    /// when the normal face is shown and the eyes are not already closed.
    /// </summary>
    System.Collections.IEnumerator MakeEyesClose()
    {
        yield return new WaitForSeconds(3);
        Debug.LogError("OutsideCry");
        if (NormalFaceExpression.activeSelf && !ClosedEye.activeSelf)
        {
            Debug.LogError("InsideCry");
            ClosedEye.SetActive(true);
            yield return new WaitForSeconds(0.2f);
            ClosedEye.SetActive(false);
        }
        StartCoroutine(MakeEyesClose());
    }


    /// <summary>
    /// Each start opens the panel and hides the back button after 0.5 seconds. Repeated starts
    /// simply set the same objects again.
    /// </summary>
    System.Collections.IEnumerator MakeGameCompletePanelOn()
    {
        yield return new WaitForSeconds(0.5f);
        GameCompletePanel.SetActive(true);
        BackButton.SetActive(false);
    }

    System.Collections.IEnumerator ChangeFaceToOdd()
    {
        yield return new WaitForSeconds(0.5f);
    }

    /// <summary>
    /// Shows the bottle on the mouth for 3 seconds under DrinkMilk. The icon is hidden and moved
    /// back to its start position meanwhile, so it reappears there afterward.
    /// </summary>
    System.Collections.IEnumerator MakeDrinkMilk()
    {
        DrinkMilkExpression.SetActive(true);
        NormalFaceExpression.SetActive(false);
        babyCondition = BabyCondition.DrinkMilk;
        MilkBottleIcon.SetActive(false);
        MilkBottleOnMouth.SetActive(true);
        MilkBottleIcon.transform.localPosition = MilkBottleIconInitPos;
        SoundManager.instance.PlayDrinkMilkSound();
        yield return new WaitForSeconds(3f);
        MilkBottleIcon.SetActive(true);
        MilkBottleOnMouth.SetActive(false);
        babyCondition = BabyCondition.none;
        DrinkMilkExpression.SetActive(false);
        NormalFaceExpression.SetActive(true);

        SoundManager.instance.MilkDrinkSound.Stop();
    }

    /// <summary>
    /// Same pattern for the mouth piece, lasting 3.5 seconds under MouthPiece.
    /// </summary>
    System.Collections.IEnumerator MakeMouthPieceAvailable()
    {
        babyCondition = BabyCondition.MouthPiece;
        MouthPieceOnMouth.SetActive(true);
        MouthPieceIcon.SetActive(false);
        MouthPieceIcon.transform.localPosition = MouthPieceIconInitPos;
        SoundManager.instance.PlayBabyMouthPieceSound();
        yield return new WaitForSeconds(3.5f);
        MouthPieceOnMouth.SetActive(false);
        MouthPieceIcon.SetActive(true);
        babyCondition = BabyCondition.none;
    }

    /// <summary>
    /// Timeline from the start: the nappy is swapped and the eyes blink for 0.25 s, the nappy icon
    /// returns at 1.0 s, and the effect ends at 1.75 s.
    /// </summary>
    System.Collections.IEnumerator ChangeDiaper()
    {
        SoundManager.instance.BabyCrySound.Stop();
        SoundManager.instance.PlayBabyLaughSound();
        WetNappy.SetActive(false);
        NormalNappyIcon.SetActive(false);
        NormalNappyIcon.transform.localPosition = NormalNappyInitPos;
        BabyCryOnly.SetActive(false);

        ClosedEye.SetActive(true);
        EffectOnNappy.SetActive(true);
        yield return new WaitForSeconds(0.25f);
        ClosedEye.SetActive(false);
        BabyCryOnly.SetActive(false);

        yield return new WaitForSeconds(0.75f);
        NormalNappyIcon.SetActive(true);

        yield return new WaitForSeconds(0.75f);
        EffectOnNappy.SetActive(false);

        // The state is reset only if it is still ChangeDiaper, so a state set by anything else
        // meanwhile is not overwritten.
        if (babyCondition == BabyCondition.ChangeDiaper)
        {
            babyCondition = BabyCondition.none;
        }
    }

    /// <summary>
    /// Shows the happy effect for 2 seconds.
    /// </summary>
    System.Collections.IEnumerator MakeHappy()
    {
        HappyEffect.SetActive(true);
        yield return new WaitForSeconds(2);
        HappyEffect.SetActive(false);
    }

}
