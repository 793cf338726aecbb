/*
 * Handles menu buttons: the play button loads build scene 1, the restart button opens a web page
 * and loads scene 0, the rate button shows a panel, the like button opens a web page, and the
 * share button saves a screenshot.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System;

public class GUIManager : MonoBehaviour {
	public GameObject RatePanel;

	public void PlayButtonMouseDown ()
	{
		SoundManager.instance.PlayButtonSound ();
		Application.LoadLevelAsync(1);
	}
	
	public void RateButtonMouseDown ()
	{
		RatePanel.SetActive (true);
	}

	public void FBLikeButtonMouseDown ()
	{
		Application.OpenURL("Link to your game's facebook page.");
	}

	public void RestartButtonMouseDown ()
	{
		Application.OpenURL ("Link to your your PlayStore Review Page.");
		
		// The URL is opened first, then scene 0 starts loading.
		Application.LoadLevelAsync(0);
	}

	public void ShareButtonMouseDown()
	{
		StartCoroutine (ShareScreenshot());
	}
	
	public IEnumerator ShareScreenshot ()
	{
		// Waiting for end of frame makes sure the frame has finished rendering before ReadPixels
		// copies the screen.
		yield return new WaitForEndOfFrame ();
		Texture2D screenTexture = new Texture2D(Screen.width,Screen.height,TextureFormat.RGB24,true);
		screenTexture.ReadPixels(new Rect(0f,0f,Screen.width, Screen.height),0,0);
		screenTexture.Apply();
		
		byte[] dataToSave = screenTexture.EncodeToPNG();
		
		// The file name is the current local time in year-month-day-hhmmss form, saved under
		// persistentDataPath; the coroutine only writes the file.
		string destination = Path.Combine(Application.persistentDataPath, DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");
		
		Debug.Log (destination);
		
		File.WriteAllBytes(destination, dataToSave);
	}
	
}
