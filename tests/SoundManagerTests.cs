/*
 * Checks the SoundManager singleton: music keeps playing after a scene load, a reloaded menu keeps
 * the first instance as the only tagged object, and with canPlaySound off no "play" text appears
 * in the run's output.
 */
using UnityEngine;
using Xunit;

public class SoundManagerTests
{
	[Fact]
	public void MusicPlaysOnAcrossLevelsAndOtherSoundsStop ()
	{
		Game.Play ("click Play", "wait 0.1");
		Assert.True (SoundManager.instance.BackGroundMusic.isPlaying);
		Assert.False (SoundManager.instance.ButtonSound.isPlaying);
	}

	[Fact]
	public void TheFirstSoundManagerStaysWhenTheMenuLoadsAgain ()
	{
		Game.Play ("click Play", "wait 0.1");
		var first = SoundManager.instance;
		Game.Run ("click BackButton", "wait 0.1");
		Assert.Equal (0, Application.loadedLevel);
		Assert.Same (first, SoundManager.instance);
		Assert.Single (GameObject.FindGameObjectsWithTag ("SoundManager"));
		Assert.True (first.BackGroundMusic.isPlaying);
	}

	[Fact]
	public void NothingPlaysWhileSoundIsOff ()
	{
		Game.Start ();
		SoundManager.instance.canPlaySound = false;
		Assert.DoesNotContain ("play", Game.Run ("click Play", "wait 0.1"));
	}
}
