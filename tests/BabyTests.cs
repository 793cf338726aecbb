/*
 * Checks the baby scene through the example's text commands. Each test enters the scene afresh
 * with Game.Enter and plays clicks, drags and waits. It then checks which objects Game.Shown
 * finds, the sprites and colours they hold, which sounds SoundManager reports as playing, and the
 * "play NAME" lines that AudioSource.Play prints. Waits are in seconds of the engine's clock, so
 * timings are checked just before and just after they are due.
 */
using UnityEngine;
using Xunit;

public class BabyTests
{
	/// <summary>
	/// Clicking the tissue makes the baby cry with two tears to wipe. It is passed into Enter or
	/// Run like any other command.
	/// </summary>
	static string WetTears = "click Tissue";

	[Fact]
	public void TheBabyLaughsAndBlinksEveryThreeSecondsWhileItsFaceIsNormal ()
	{
		Game.Enter ("Baby");
		Assert.True (SoundManager.instance.BabyLaughSound.isPlaying);
		Game.Run ("wait 3");
		Assert.True (Game.Shown ("ClosedEye"));
		Game.Run ("wait 0.2");
		Assert.False (Game.Shown ("ClosedEye"));
		// The first blink shows at 3 s and is over by 3.2 s. At 5.85 s, just before the next blink
		// is due, the bottle goes to the face, and at 6.15 s the eye is still open.
		Game.Run ("wait 2.65", "drag MilkBottleIcon FaceCollider", "wait 0.3");
		Assert.False (Game.Shown ("ClosedEye"));
	}

	[Fact]
	public void WipingBothTearsStopsTheCrying ()
	{
		Assert.Contains ("play BabyCrySound", Game.Enter ("Baby", WetTears));
		Assert.True (Game.Shown ("Tear0") && Game.Shown ("Tear1"));
		Game.Run ("drag Tissue Tear0 2");
		// After one tear is wiped, its alpha is at most 0.25 but the crying face stays: both tears
		// must go before the laugh.
		Assert.True (Game.Find ("Tear0").GetComponent<SpriteRenderer> ().color.a <= 0.25f);
		Assert.True (Game.Shown ("CryingFace"));
		Assert.Contains ("play BabyLaughSound", Game.Run ("drag Tissue Tear1 2"));
		Assert.False (Game.Shown ("CryingFace") || SoundManager.instance.BabyCrySound.isPlaying);
		Assert.True (Game.Shown ("HappyEffect"));
		Game.Run ("wait 2");
		Assert.False (Game.Shown ("HappyEffect"));
	}

	[Fact]
	public void AWetNappyIsChangedOnTheBaby ()
	{
		Assert.Contains ("play BabyCrySound", Game.Enter ("Baby", "click NormalNappyIcon"));
		Assert.True (Game.Shown ("WetNappy") && Game.Shown ("GlowOnNappy"));
		Assert.Contains ("play BabyLaughSound", Game.Run ("drag NormalNappyIcon NappyCollider"));
		Assert.False (Game.Shown ("WetNappy") || Game.Shown ("GlowOnNappy"));
		Assert.True (Game.Shown ("EffectOnNappy"));
	}

	[Fact]
	public void TheDummyAndTheMilkTakeTurnsInTheMouth ()
	{
		Assert.Contains ("play BabyMouthPieceSound", Game.Enter ("Baby", "drag MouthPieceIcon FaceCollider"));
		Assert.True (Game.Shown ("MouthPieceOnMouth"));
		// With the dummy in, dropping the milk prints nothing, so it is refused. After 3.5 s the
		// dummy is out and the milk goes in.
		Assert.DoesNotContain ("play", Game.Run ("drag MilkBottleIcon FaceCollider"));
		Game.Run ("wait 3.5");
		Assert.False (Game.Shown ("MouthPieceOnMouth"));
		Assert.Contains ("play MilkDrinkSound", Game.Run ("drag MilkBottleIcon FaceCollider"));
		Assert.True (Game.Shown ("DrinkMilkExpression") && Game.Shown ("MilkBottleOnMouth"));
		Game.Run ("wait 3");
		Assert.True (Game.Shown ("NormalFaceExpression") && Game.Shown ("MilkBottleIcon"));
	}

	[Fact]
	public void NeitherGoesInWhileTheBabyCries ()
	{
		Assert.DoesNotContain ("Sound", Game.Enter ("Baby", WetTears, "drag MouthPieceIcon FaceCollider", "drag MilkBottleIcon FaceCollider").Replace ("play BabyCrySound", ""));
		// The tears are wiped, but the milk was refused while the baby cried, so the game is not
		// complete.
		Game.Run ("drag Tissue Tear0 2", "drag Tissue Tear1 2", "click Toy", "click PowderIcon", "wait 1");
		Assert.False (Game.Shown ("GameCompletePanel"));
	}

	[Fact]
	public void EachToyTapShowsTheNextToyAndTheBabyLaughs ()
	{
		Assert.Contains ("play BabyLaughSound", Game.Enter ("Baby", "wait 3", "click Toy", "click Toy"));
		Assert.Equal (("Toys1", "Toys0"), (Game.Sprite ("Toy").name, Game.Sprite ("ToyInHand").name));
		// Each tap puts the next sprite on the toy and the previous one in the hand, wrapping
		// after Toys2. While the baby cries the toy still advances, but no laugh is printed.
		Assert.DoesNotContain ("Laugh", Game.Run (WetTears, "click Toy"));
		Assert.Equal ("Toys2", Game.Sprite ("Toy").name);
		Game.Run ("click Toy");
		Assert.Equal (("Toys0", "Toys2"), (Game.Sprite ("Toy").name, Game.Sprite ("ToyInHand").name));
	}

	[Fact]
	public void PowderPlaysWhileHeld ()
	{
		Assert.Contains ("play PowderSound", Game.Enter ("Baby", "click PowderIcon 1"));
		Assert.False (Game.Shown ("PowderEffect") || SoundManager.instance.PowderSound.isPlaying);
		Assert.Equal (30, Game.Find ("PowderIcon").transform.localEulerAngles.z);
	}

	[Fact]
	public void EverythingDoneCompletesTheGame ()
	{
		Game.Enter ("Baby", WetTears, "drag Tissue Tear0 2", "drag Tissue Tear1 2", "click Toy", "drag MilkBottleIcon FaceCollider", "wait 1");
		Assert.False (Game.Shown ("GameCompletePanel"));
		Game.Run ("click PowderIcon", "wait 0.5");
		Assert.True (Game.Shown ("GameCompletePanel"));
		Assert.False (Game.Shown ("BackButton"));
		Assert.Contains ("open Link to your game's facebook page.", Game.Run ("click FBLike"));
		Assert.Contains ("open Link to your your PlayStore Review Page.\nlevel 0 MenuScene", Game.Run ("click Restart", "wait 0.1"));
	}

	[Fact]
	public void BackStopsTheCryingAndLeaves ()
	{
		Game.Enter ("Baby", WetTears, "click BackButton", "wait 0.1");
		Assert.False (SoundManager.instance.BabyCrySound.isPlaying);
		Assert.Equal (1, Application.loadedLevel);
	}
}
