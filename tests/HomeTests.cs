/*
 * Checks the home scene and its kitchen: the headphones with the rhyme player, its volume and
 * progress bars, treats dragged to the mouth, the fruit juice that unlocks the clinic, and Back.
 * Each test starts afresh through Game.Enter, which walks in from the menu. The test then reads
 * printed lines, named objects, sprite names, positions and scales, and the PlayerPrefs key the
 * scene sets.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HomeTests
{
	[Fact]
	public void StartsAtHomeAndTheFadeEndsAfterTwoSeconds ()
	{
		Game.Enter ("Home");
		Assert.True (Game.Shown ("HomeScreenBG") && Game.Shown ("FadeInOut"));
		Assert.False (Game.Shown ("KitchenScreenBG") || Game.Shown ("Fruits0"));
		Game.Run ("wait 2");
		Assert.False (Game.Shown ("FadeInOut"));
	}

	[Fact]
	public void HeadphonesOnTheBellyPlayRhymesUntilStop ()
	{
		var output = Game.Enter ("Home", "drag HeadPhoneOnTable BellyCollider", "click FruitBasket");
		Assert.Contains ("play RhymesSound", output);
		// While the rhymes play, other objects such as the fruit basket refuse presses and log
		// that they can't be pressed.
		Assert.Contains ("FruitBasket can't be pressed", output);
		Assert.True (Game.Shown ("iPodSystemPanel") && Game.Shown ("HeadPhoneOnBelly"));
		Assert.Equal ("RhymesPhoto0", Game.Sprite ("RhymesPhoto").name);
		Assert.False (SoundManager.instance.BackGroundMusic.isPlaying);
		// Stop hides the player panel, puts the headphones and iPod back on the table, and starts
		// the background music again.
		Assert.Contains ("play BackGroundMusic", Game.Run ("click Stop", "wait 1"));
		Assert.False (Game.Shown ("iPodSystemPanel"));
		Assert.True (Game.Shown ("HeadPhoneOnTable") && Game.Shown ("iPodOnTable") && Game.Shown ("FruitBasket"));
	}

	[Fact]
	public void NextAndPreviousWrapAroundTheRhymes ()
	{
		Game.Enter ("Home");
		// A button's own sorting order comes back after a press.
		var next = Game.Find ("HomeScreenManager").GetComponent<HomeScreenManager> ().iPodSystemPanel.transform.GetChild (0).GetComponent<SpriteRenderer> ();
		next.sortingOrder = 3;
		Game.Run ("drag HeadPhoneOnTable BellyCollider", "click Previous");
		// Previous from the first rhyme wraps to the last, index 2, changing the photo and the
		// clip together; Next then wraps back to index 0.
		Assert.Equal ("RhymesPhoto2", Game.Sprite ("RhymesPhoto").name);
		Assert.Equal ("Rhymes2", SoundManager.instance.RhymesSound.clip.name);
		Game.Run ("click Next");
		Assert.Equal ("RhymesPhoto0", Game.Sprite ("RhymesPhoto").name);
		Assert.Equal (3, next.sortingOrder);
	}

	[Fact]
	public void VolumeStaysWithinItsBarsAtBothEnds ()
	{
		Game.Enter ("Home", "drag HeadPhoneOnTable BellyCollider", "click VolumeUp");
		// VolumeUp at full stays at 1 with all six bars shown. Six VolumeDown presses reach 0 with
		// one bar still shown, and one VolumeUp then gives 0.2 with two bars.
		Assert.Equal ((1f, 6), (SoundManager.instance.RhymesSound.volume, Enumerable.Range (0, 6).Count (i => Game.Shown ("VolumeBar" + i))));
		Game.Run (Enumerable.Repeat ("click VolumeDown", 6).ToArray ());
		Assert.Equal ((0f, 1), (SoundManager.instance.RhymesSound.volume, Enumerable.Range (0, 6).Count (i => Game.Shown ("VolumeBar" + i))));
		Game.Run ("click VolumeUp");
		Assert.Equal (0.2f, SoundManager.instance.RhymesSound.volume, 3);
		Assert.Equal (2, Enumerable.Range (0, 6).Count (i => Game.Shown ("VolumeBar" + i)));
	}

	[Fact]
	public void TheProgressBarFollowsTheRhymeAndStartsAgain ()
	{
		Game.Enter ("Home", "drag HeadPhoneOnTable BellyCollider", "wait 5");
		// With one decimal place of rounding, the bar is at 0.5 after 5 s. At 10.5 s it is below
		// 0.1, because the rhyme has started over.
		Assert.Equal (0.5f, Game.Find ("ProgressBar").transform.localScale.x, 1);
		Game.Run ("wait 5.5");
		Assert.True (Game.Find ("ProgressBar").transform.localScale.x < 0.1f);
	}

	[Fact]
	public void CakeAndPillToTheMouth ()
	{
		Game.Enter ("Home", "drag CakePastryOnTable FaceCollider");
		Assert.False (Game.Shown ("CakePastryOnTable"));
		Assert.Equal ("NormalSmileyFace", Game.Sprite ("FaceExpressionObj").name);
		Assert.Contains ("play DeliciousVoiceSound", Game.Run ("wait 1"));
		Assert.Equal ("NormalFace", Game.Sprite ("FaceExpressionObj").name);
		// Eaten cake leaves the table and the face smiles. After 1 s the delicious line plays, the
		// face is back to normal and the cake is again at (4, -2).
		Assert.Equal (new Vector3 (4, -2), Game.Find ("CakePastryOnTable").transform.localPosition);
		Assert.Contains ("play MedicinePillSound", Game.Run ("drag MedicinePillToEat FaceCollider"));
		Assert.Equal ("OddFace", Game.Sprite ("FaceExpressionObj").name);
	}

	[Fact]
	public void DroppedElsewhereTheCakeGoesBack ()
	{
		// Dropped on the belly, the cake prints nothing and leaves the face normal. Its distance
		// from (4, -2) rounds to 0 at one decimal place.
		Assert.Equal ("", Game.Enter ("Home", "drag CakePastryOnTable BellyCollider", "wait 2"));
		Assert.Equal ("NormalFace", Game.Sprite ("FaceExpressionObj").name);
		Assert.Equal (0, Vector3.Distance (new Vector3 (4, -2), Game.Find ("CakePastryOnTable").transform.localPosition), 1);
	}

	[Fact]
	public void AfterThreeTreatsTheHandPointsAtTheBasket ()
	{
		Game.Enter ("Home", "drag CakePastryOnTable FaceCollider", "wait 1", "drag MedicinePillToEat FaceCollider", "wait 1");
		// Cake and pill alone don't bring the hint hand; it shows once the headphones have also
		// been used and stopped.
		Assert.False (Game.Shown ("HandIcon"));
		Game.Run ("drag HeadPhoneOnTable BellyCollider", "click Stop", "wait 1");
		Assert.True (Game.Shown ("HandIcon"));
	}

	[Fact]
	public void TappingTheBellyAndTheApple ()
	{
		Assert.Contains ("play TouchOnBellySound", Game.Enter ("Home", "click BellyColliderForFaceExpression"));
		Assert.Equal ("BigSmileyFace", Game.Sprite ("FaceExpressionObj").name);
		// The belly tap's big smile is gone within 1.75 s. The apple hides when eaten and is back
		// in the hand after 1.5 s.
		Game.Run ("wait 1.75");
		Assert.Equal ("NormalFace", Game.Sprite ("FaceExpressionObj").name);
		Assert.Contains ("play AppleEatSound", Game.Run ("click AppleInHand"));
		Assert.False (Game.Shown ("AppleInHand"));
		Game.Run ("wait 1.5");
		Assert.True (Game.Shown ("AppleInHand"));
	}

	[Fact]
	public void FruitJuiceToTheMouthUnlocksTheClinicAndPlayLoadsIt ()
	{
		Game.Enter ("Home", "click FruitBasket", "drag Fruits0 MixtureMachine", "wait 0.1");
		Assert.True (Game.Shown ("KitchenScreenBG") && Game.Shown ("SlicedFruits0"));
		Assert.False (Game.Shown ("HomeScreenBG") || Game.Shown ("Fruits0"));
		var output = Game.Run ("drag Fruits1 MixtureMachine", "drag Fruits2 MixtureMachine", "wait 1", "click GlassParent");
		// Once all three fruits are in, the tick is followed by the machine's sound and the lid
		// shows. The glass still refuses a press until a click on the machine pours the juice.
		Assert.Contains ("play TikSound\nplay MixtureMachineSound", output);
		Assert.Contains ("GlassParent can't be pressed", output);
		Assert.True (Game.Shown ("JuiceLid") && Game.Shown ("GlassParent"));
		Assert.Contains ("play JuicePourSound", Game.Run ("click MixtureMachineParent", "wait 4"));
		Assert.Contains ("play JuiceDrinkSound", Game.Run ("drag GlassParent FaceCollider"));
		Assert.Equal ("DrinkFace", Game.Sprite ("FaceExpressionObj").name);
		Game.Run ("wait 2.5");
		// Drinking sets PlayedHomeScene, the key Game.Enter sets to unlock the clinic. The panel's
		// Play button then loads level 3.
		Assert.True (PlayerPrefs.HasKey ("PlayedHomeScene") && Game.Shown ("NeedCheckUpPanel"));
		Game.Run ("click PlayButton", "wait 0.1");
		Assert.Equal (3, Application.loadedLevel);
	}

	[Fact]
	public void BackLeavesHomeOrTheKitchen ()
	{
		Game.Enter ("Home", "click FruitBasket", "click BackButton", "wait 0.1");
		// Back in the kitchen returns to home, level 2. Back at home leaves for level 1, even
		// during the rhymes, and the background music plays again.
		Assert.Equal (2, Application.loadedLevel);
		Assert.True (Game.Shown ("HomeScreenBG"));
		Game.Run ("drag HeadPhoneOnTable BellyCollider", "click BackButton", "wait 0.1");
		Assert.Equal (1, Application.loadedLevel);
		Assert.True (SoundManager.instance.BackGroundMusic.isPlaying);
	}
}
