/*
 * Scales a progress bar along x from 0 toward 1 while the clip on
 * SoundManager.instance.RhymesSound plays. Timing restarts whenever that clip changes or the bar
 * fills. OnEnable and OnDisable also switch on and off the Animator of the object tagged
 * iPodSystem.
 */
using UnityEngine;

public class RhymesLengthShow : MonoBehaviour {

    public AudioSource RhymesSound; // Give the AudioSource here 
    public Transform ProgressBar; // Give the Progressbar here

    private AudioClip CurrentClip;
    private float ClipLength;
    private float ClipStartTime;

    private float Scale;
    private bool FirstFrame = true;

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
        Debug.Log("Here");
        // A clip change, such as one made by PlayRhymesSound, restarts the elapsed time from now.
        if (SoundManager.instance.RhymesSound.clip != CurrentClip)
        {
            CurrentClip = SoundManager.instance.RhymesSound.clip;
            ClipLength = CurrentClip.length;
            ClipStartTime = Time.time;
            FirstFrame = true;
            Debug.Log(ClipLength);
        }

        // Scale is the elapsed fraction of the clip: 5 s into a 20 s clip gives 0.25. The frame
        // right after a reset skips this step and keeps the previous Scale.
        if (!FirstFrame)
            Scale = (Time.time - ClipStartTime) / ClipLength;
        else
            FirstFrame = false;

        // At 0.999 or more the bar snaps back to 0 and timing restarts, so the bar loops while the
        // same clip stays set.
        if (ProgressBar.localScale.x < 0.999f)
        {
            ProgressBar.localScale = new Vector3(Scale, ProgressBar.localScale.y, ProgressBar.localScale.z);
        }
        else
        {
            ClipStartTime = Time.time;
            FirstFrame = true;
            ProgressBar.localScale = new Vector3(0, ProgressBar.localScale.y, ProgressBar.localScale.z);
        }
	}

    void OnDisable()
    {
        GameObject.FindWithTag("iPodSystem").GetComponent<Animator>().enabled = false;
    }

    void OnEnable()
    {
        // This is Unity's object truth test, so the clip length is only read when a clip was seen
        // before.
        if (CurrentClip)
        {
            ClipLength = CurrentClip.length;
        }
        ClipStartTime = Time.time;
        FirstFrame = true;
        ProgressBar.localScale = new Vector3(0, ProgressBar.localScale.y, ProgressBar.localScale.z);
        GameObject.FindWithTag("iPodSystem").GetComponent<Animator>().enabled = true;
    }
}
