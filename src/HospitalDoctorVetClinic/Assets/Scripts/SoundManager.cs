/*
 * Holds the game's AudioSources in one object that survives scene loads, reached through the
 * static instance set in Start. Each Play method checks canPlaySound before touching its
 * AudioSource, so clearing that flag silences them. Rhymes step through a wrapping index and
 * update the sprite on the object tagged RhymesPhoto, while cry and laugh pick random clips. On
 * each level load, running coroutines and child AudioSources not tagged DontDestroyMusic are
 * stopped. From the second load on, other objects tagged SoundManager are destroyed.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour {

    public AudioSource RhymesSound;
    public AudioSource DeliciousVoiceSound;
    public AudioSource MixtureMachineSound;
    public AudioSource SoHungryVoiceSound;

    public AudioSource JuicePourSound;

    public AudioSource HeartBeatSound;
    public AudioSource ChildrenWOWSound;
    public AudioSource UltraSonoSound;
    public AudioSource OxygenSound;
    public AudioSource TubeSound;

    public AudioSource MedicinePillSound;

    public AudioSource ButtonSound;

    public AudioSource BabyCrySound;
    public AudioSource BabyLaughSound;
    public AudioSource BabyLaughShortSound;

    public AudioSource BackGroundMusic;

    public AudioSource TikSound;
    public AudioSource TouchOnBellySound;
    public AudioSource AppleEatSound;
    public AudioSource JuiceDrinkSound;
    public AudioSource MilkDrinkSound;
    public AudioSource BabyMouthPieceSound;
    public AudioSource PowderSound;

    /// <summary>
    /// Rhymes and RhymesPhoto share one index, so RhymesPhoto needs at least as many entries as
    /// Rhymes.
    /// </summary>
    public AudioClip[] Rhymes, Cry, Laugh;
    public Sprite[] RhymesPhoto;
    /// <summary>
    /// Holds the index of the current rhyme; it starts at 0 and only PlayRhymesSound moves it.
    /// </summary>
    private int RhymesClipCount;

    public static SoundManager instance;

    public bool canPlaySound = true;

    /// <summary>
    /// Counts the OnLevelWasLoaded calls on this object; 0 means none yet.
    /// </summary>
    int count;

    /// <summary>
    /// Number is the step from the current rhyme. The index wraps to 0 past the end and to the last
    /// clip below 0: with 5 clips, index 4 plus 1 gives 0 and index 0 minus 1 gives 4. Any
    /// overshoot resets to 0, so 3 plus 2 also gives 0.
    /// </summary>
    public void PlayRhymesSound(int Number)
    {
        if (canPlaySound)
        {
            RhymesClipCount += Number;

            if (RhymesClipCount >= Rhymes.Length)
            {
                RhymesClipCount = 0;
            }
            else if (RhymesClipCount < 0)
            {
                RhymesClipCount = Rhymes.Length - 1;
            }

            RhymesSound.clip = Rhymes[RhymesClipCount];
            RhymesSound.Play();

            // Needs an object tagged RhymesPhoto in the current scene.
            GameObject.FindWithTag("RhymesPhoto").GetComponent<SpriteRenderer>().sprite = RhymesPhoto[RhymesClipCount];
        }
    }

    void OnLevelWasLoaded()
    {
        GameObject[] GO;

        GO = GameObject.FindGameObjectsWithTag("SoundManager");

        // On the first call count is 0, so nothing is destroyed. From the second call on, every
        // other object tagged SoundManager is destroyed and this one is kept.
        foreach (GameObject go in GO)
        {
            if (go != this.gameObject)
            {
                if (count > 0)
                {
                    Debug.Log(go.name);
                    Destroy(go.gameObject);
                }
            }
        }

        count++;
        CloseAllSoundExceptBGMusic();
    }

    /// <summary>
    /// StopAllCoroutines ends any running ultrasound repeat chain. Then every child not tagged
    /// DontDestroyMusic is stopped, so each such child must carry an AudioSource.
    /// </summary>
    void CloseAllSoundExceptBGMusic()
    {
        StopAllCoroutines();
        for (int i = 0; i <= this.transform.childCount - 1; i++)
        {
            GameObject ChildObject = this.transform.GetChild(i).gameObject;
            if (!ChildObject.CompareTag("DontDestroyMusic"))
            {
                ChildObject.GetComponent<AudioSource>().Stop();
            }
        }
    }

    void Start()
    {
        // Keeps this object across scene loads; instance is only set once this Start has run.
        DontDestroyOnLoad(this.gameObject);
        instance = this;
        if (canPlaySound)
            BackGroundMusic.Play();
    }

    public void PlayPowderSound()
    {
        if (canPlaySound)
        {
            PowderSound.Play();
        }
    }

    public void PlayBabyMouthPieceSound()
    {
        if (canPlaySound)
        {
            BabyMouthPieceSound.Play();
        }
    }

    public void PlayDrinkMilkSound()
    {
        if (canPlaySound)
        {
            MilkDrinkSound.Play();
        }
    }

    public void PlayJuiceDrinkSound()
    {
        if (canPlaySound)
        {
            JuiceDrinkSound.Play();
        }
    }

    public void PlayAppleEatSound()
    {
        if (canPlaySound)
        {
            AppleEatSound.Play();
        }
    }

    public void PlayBellySound()
    {
        if (canPlaySound)
        {
            TouchOnBellySound.Play();
        }
    }

    public void PlayTickSound()
    {
        if (canPlaySound)
        {
            TikSound.Play();
        }
    }

    public void PlayBackgroundMusic()
    {
        if (canPlaySound)
        {
            BackGroundMusic.Play();
        }
    }

    public void PlayBabyLaughShortSound()
    {
        if (canPlaySound)
        {
            BabyLaughShortSound.Play();
        }
    }

    public void PlayBabyLaughSound()
    {
        if (canPlaySound)
        {
            // Random.Range with int arguments excludes the upper bound, so the index stays within
            // Laugh.
            BabyLaughSound.clip = Laugh[Random.Range(0, Laugh.Length)];
            BabyLaughSound.Play();
        }
    }

    public void PlayBabyCrySound()
    {
        if (canPlaySound)
        {
            BabyCrySound.clip = Cry[Random.Range(0, Cry.Length)];
            BabyCrySound.Play();
        }
    }

    public void PlayButtonSound()
    {
        if (canPlaySound)
        {
            ButtonSound.Play();
        }
    }

    public void PlayDeliciousVoiceSound()
    {
        if (canPlaySound)
        {
            DeliciousVoiceSound.Play();
        }
    }

    public void PlayMixtureMachineSound()
    {
        if (canPlaySound)
        {
            MixtureMachineSound.Play();
        }
    }

    public void PlayTubeSound()
    {
        if (canPlaySound)
        {
            TubeSound.Play();
        }
    }

    public void PlayOxygenSound()
    {
        if (canPlaySound)
        {
            OxygenSound.Play();
        }
    }

    public void PlayUltraSonoSound()
    {
        if (canPlaySound)
        {
            // Starts 10 plays, spaced half a second apart.
            StartCoroutine(PlayUltraSonoContinuously(9));
        }
    }

    /// <summary>
    /// Plays once, waits 0.5 s, then starts a new coroutine with count minus one. Counts 9 down to
    /// 0 give 10 plays over about 5 s. Calling this again while a chain runs starts a second,
    /// overlapping chain.
    /// </summary>
    IEnumerator PlayUltraSonoContinuously(int count)
    {
        if (count >= 0)
        {
            UltraSonoSound.Play();
            Debug.Log(count);
            yield return new WaitForSeconds(0.5f);
            count--;
            StartCoroutine(PlayUltraSonoContinuously(count));
        }
    }

    public void PlayChildrenWOWSound()
    {
        if (canPlaySound)
        {
            ChildrenWOWSound.Play();
        }
    }

    public void PlayHeartBeatSound()
    {
        if (canPlaySound)
        {
            HeartBeatSound.Play();
        }
    }

    public void PlayJuicePourSound()
    {
        if (canPlaySound)
        {
            JuicePourSound.Play();
        }
    }

    public void PlaySoHungryVoiceSound()
    {
        if (canPlaySound)
        {
            SoHungryVoiceSound.Play();
        }
    }

    public void PlayMedicinePillSound()
    {
        if (canPlaySound)
        {
            MedicinePillSound.Play();
        }
    }
}
