/*
 * Unlocks scene icons from PlayerPrefs progress and loads scenes when the icons are pressed. Only
 * the existence of each key is checked. PlayedHomeScene unlocks the clinic and PlayedClinicScene
 * unlocks the baby scene, both in Start for the lock visuals and again in the press handlers.
 */
using UnityEngine;

public class RoomSelectionManager : MonoBehaviour {

    public GameObject ClinicSceneLock, BabySceneLock;
    public GameObject ClinicIcon, BabyIcon;

    void Start()
    {
        if (PlayerPrefs.HasKey("PlayedHomeScene"))
        {
            ClinicSceneLock.SetActive(false);
            ClinicIcon.GetComponent<Animator>().enabled = true;
        }
        if (PlayerPrefs.HasKey("PlayedClinicScene"))
        {
            BabySceneLock.SetActive(false);
            BabyIcon.GetComponent<Animator>().enabled = true;
        }
    }

    /// <summary>
    /// The name matches ToolButton's broadcast of the buttonType name plus MouseDown, so HomeIcon
    /// reaches HomeIconMouseDown. The home scene has no lock.
    /// </summary>
    public void HomeIconMouseDown()
    {
        SoundManager.instance.PlayButtonSound();
        Application.LoadLevelAsync("HomeScene");
    }

    public void ClinicIconMouseDown()
    {
        // A locked icon ignores the press and plays no sound.
        if (PlayerPrefs.HasKey("PlayedHomeScene"))
        {
            SoundManager.instance.PlayButtonSound();
            Application.LoadLevelAsync("ClinicScene");
        }
    }

    public void BabyIconMouseDown()
    {
        if (PlayerPrefs.HasKey("PlayedClinicScene"))
        {
            SoundManager.instance.PlayButtonSound();
            Application.LoadLevelAsync("BabyScene");
        }
    }

    public void BackButtonMouseDown()
    {
        SoundManager.instance.PlayButtonSound();
        Application.LoadLevelAsync(0);
    }
}
