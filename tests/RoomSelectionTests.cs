/*
 * Checks the room selection screen reached from Play: which icon loads which scene, where Back
 * returns, and how a stored preference naming a played scene removes the next scene's lock and
 * enables its icon's animator.
 */
using UnityEngine;
using Xunit;

public class RoomSelectionTests
{
	[Fact]
	public void HomeIconLoadsHomeAndBackLoadsTheMenu ()
	{
		Game.Play ("click Play", "wait 0.1", "click HomeIcon", "wait 0.1");
		Assert.Equal ("HomeScene", Application.loadedLevelName);
		Game.Play ("click Play", "wait 0.1", "click BackButton", "wait 0.1");
		Assert.Equal (0, Application.loadedLevel);
	}

	[Fact]
	public void ClinicAndBabyStayLockedUntilTheSceneBeforeIsPlayed ()
	{
		Game.Play ("click Play", "wait 0.1", "click ClinicIcon", "click BabyIcon", "wait 0.1");
		// Level 1 still being loaded shows neither locked icon started a scene change.
		Assert.Equal (1, Application.loadedLevel);
		Assert.True (Game.Find ("ClinicSceneLock").activeSelf);
		Assert.False (Game.Find ("BabyIcon").GetComponent<Animator> ().enabled);
	}

	[Theory]
	[InlineData ("PlayedHomeScene", "ClinicSceneLock", "ClinicIcon", "ClinicScene")]
	[InlineData ("PlayedClinicScene", "BabySceneLock", "BabyIcon", "BabyScene")]
	public void APlayedSceneUnlocksTheNext (string played, string lockName, string icon, string scene)
	{
		Game.Start ();
		// The preference is set after starting and before the clicks, so it is already stored when
		// the selection screen opens.
		PlayerPrefs.SetString (played, "Yes");
		Game.Run ("click Play", "wait 0.1");
		Assert.Null (Game.Find (lockName));
		Assert.True (Game.Find (icon).GetComponent<Animator> ().enabled);
		Game.Run ("click " + icon, "wait 0.1");
		Assert.Equal (scene, Application.loadedLevelName);
	}
}
