/*
 * Checks the clinic scene, where the tools work only in a fixed order. AtTurn replays the earlier
 * tools from Turns, each followed by the wait its use takes, so a test can start at the tool it
 * checks. Results are read from what Game.Run prints; from the sprites, colours, scales and
 * positions of named objects; and, once the scene ends, from PlayerPrefs and
 * Application.loadedLevel.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ClinicTests
{
	// How each tool is used, in turn, and the wait until the next one's turn.
	static readonly string[][] Turns = {
		new [] { "drag OxygenMaskInCylinder FaceCollider", "wait 5.5" },
		new [] { "drag BPCheckerInTable HandCollider", "wait 8" },
		new [] { "drag MedicinePillToEat FaceCollider", "wait 2.5" },
		new [] { "drag StethoInTable BellyCollider", "wait 5" },
		new [] { "drag TubeGel BellyCollider", "wait 2" }
	};

	// Enters the clinic, uses the tools before this one in turn, then plays the commands.
	static string AtTurn (int tool, params string[] commands)
	{
		// For example, AtTurn (2) drags the oxygen mask, waits 5.5 s, drags the BP checker and
		// waits 8 s, then plays the commands. AtTurn (5) plays all five turns, after which the
		// ultrasound is next.
		return Game.Enter ("Clinic", Turns.Take (tool).SelectMany (t => t).Concat (commands).ToArray ());
	}

	static string Face ()
	{
		// The face's state is read as the name of the sprite on FaceExpressionObj.
		return Game.Sprite ("FaceExpressionObj").name;
	}

	[Fact]
	public void TappingTheChairShakesItForTwoSeconds ()
	{
		Game.Enter ("Clinic", "click Chair");
		Assert.True (Game.Find ("Chair").GetComponent<Animator> ().enabled);
		Game.Run ("wait 2");
		Assert.False (Game.Find ("Chair").GetComponent<Animator> ().enabled);
	}

	[Fact]
	public void TappingTheLightsDimsTheRoomThenTheOverlayGoesOff ()
	{
		Game.Enter ("Clinic", "click Lights");
		var overlay = Game.Find ("Lights").GetComponent<SpriteRenderer> ();
		Assert.True (overlay.enabled);
		// The checks round to three decimal places. While dimmed, the room's sprite alpha is 0.8;
		// after the overlay goes off, between 1.4 s and 1.6 s, the GUITexture alpha on Room reads
		// 1.
		Assert.Equal (0.8f, Game.Find ("Room").GetComponent<SpriteRenderer> ().color.a, 3);
		Game.Run ("wait 1.4");
		Assert.True (overlay.enabled);
		Game.Run ("wait 0.2");
		Assert.False (overlay.enabled);
		Assert.Equal (1f, Game.Find ("Room").GetComponent<GUITexture> ().color.a, 3);
	}

	[Fact]
	public void TheEyesBlinkEveryFiveSecondsWhileTheFaceIsNormal ()
	{
		Game.Enter ("Clinic", "wait 5");
		Assert.True (Game.Shown ("ClosedEye"));
		Game.Run ("wait 0.5");
		Assert.False (Game.Shown ("ClosedEye"));
		// The belly tap at 9.5 s changes the face, so no eye is closed at 10.5 s, though a blink
		// would be due at 10 s. By 15.7 s one shows again.
		Game.Run ("wait 4", "click BellyColliderForFaceExpression", "wait 1");
		Assert.False (Game.Shown ("ClosedEye"));
		Game.Run ("wait 5.2");
		Assert.True (Game.Shown ("ClosedEye"));
	}

	[Fact]
	public void OxygenMaskThenTheTraySlidesToTheBPChecker ()
	{
		// While the mask is on, a belly tap prints no touch sound.
		var output = AtTurn (0, "drag OxygenMaskInCylinder FaceCollider", "click BellyColliderForFaceExpression");
		Assert.Contains ("play OxygenSound", output);
		Assert.DoesNotContain ("TouchOnBellySound", output);
		Assert.True (Game.Shown ("OxygenMaskInMouth"));
		Game.Run ("wait 4.3");
		Assert.False (Game.Shown ("OxygenMaskInMouth"));
		Assert.Equal ("NormalSmileyFace", Face ());
		Game.Run ("wait 1.2");
		Assert.False (Game.Shown ("ClinicItems0"));
		// The 4.3 s and 1.2 s waits add up to the 5.5 s that Turns allows the mask. By then the
		// first tray is hidden, the second has slid to x below 0.2, and the BP checker is enabled
		// with its red channel at 1.
		Assert.True (Game.Find ("ClinicItems1").transform.localPosition.x < 0.2f);
		Assert.True (Game.Find ("BPCheckerInTable").GetComponent<BoxCollider2D> ().enabled);
		Assert.Equal (1f, Game.Find ("BPCheckerInTable").GetComponent<SpriteRenderer> ().color.r);
	}

	[Fact]
	public void ALaterToolCantBeUsedBeforeItsTurn ()
	{
		var output = Game.Enter ("Clinic", "drag BPCheckerInTable HandCollider", "click UltraSono");
		// A tool out of turn logs that it can't be pressed and keeps a red channel of 0.5, where a
		// tool whose turn has come has 1.
		Assert.Contains ("BPCheckerInTable can't be pressed", output);
		Assert.Contains ("UltraSono can't be pressed", output);
		Assert.Equal (0.5f, Game.Find ("UltraSono").GetComponent<SpriteRenderer> ().color.r);
	}

	[Fact]
	public void TheBPCheckerShowsItsReadings ()
	{
		Assert.Contains ("play TubeSound", AtTurn (1, "drag BPCheckerInTable HandCollider"));
		var text = Game.Find ("BPText").GetComponent<TextMesh> ();
		var readings = new [] { text.text }.Concat (Enumerable.Range (0, 8).Select (i => {
			Game.Run ("wait 0.5");
			return text.text;
		}));
		// One reading at the drop, then one each half second for 4 s, gives nine values.
		Assert.Equal (new [] { "40", "80", "60", "35", "61", "50", "80", "84", "90" }, readings.ToArray ());
	}

	[Fact]
	public void ThePillToTheMouthMakesTheOddFace ()
	{
		Assert.Contains ("play MedicinePillSound", AtTurn (2, "drag MedicinePillToEat FaceCollider"));
		Assert.Equal ("OddFace", Face ());
	}

	[Fact]
	public void TheStethoscopeOnTheBellyHearsTheHeart ()
	{
		Assert.Contains ("play HeartBeatSound", AtTurn (3, "drag StethoInTable BellyCollider"));
		Assert.True (Game.Shown ("StethoCheckUpSystem"));
		Game.Run ("wait 3.5");
		Assert.False (Game.Shown ("StethoCheckUpSystem") || SoundManager.instance.HeartBeatSound.isPlaying);
	}

	[Fact]
	public void GelOnTheBellyGrowsAsTheBellyIsRubbed ()
	{
		AtTurn (4, "drag TubeGel BellyCollider");
		Assert.True (Game.Shown ("GelInsideTube") && Game.Shown ("HandIconGelRub"));
		Game.Run ("click BellyColliderForFaceExpression 3");
		Assert.False (Game.Shown ("HandIconGelRub"));
		// After the belly command with 3, the hand hint is gone and the gel's x scale is 1.2,
		// rounded to two decimal places.
		Assert.Equal (1.2f, Game.Find ("GelInsideTube").transform.localScale.x, 2);
	}

	[Fact]
	public void TheUltrasoundShowsTheBabyAndLeadsToTheRoomSelection ()
	{
		var output = AtTurn (5, "drag UltraSono BellyCollider", "wait 2.3");
		Assert.True (Game.Shown ("UltraSonoLongWire") && Game.Shown ("UltraSonoSystem") && Game.Shown ("UltraSonoIndicator"));
		output += Game.Run ("wait 4.7");
		// The drop and the 2.3 s and 4.7 s waits cover 7 s of ultrasound, during which its sound
		// is printed exactly ten times; the laugh, the panel and the PlayedClinicScene key come in
		// the same span.
		Assert.Equal (10, Regex.Matches (output, "play UltraSonoSound").Count);
		Assert.Contains ("play BabyLaughSound", output);
		Assert.True (Game.Shown ("CongratsBabyPanel") && PlayerPrefs.HasKey ("PlayedClinicScene"));
		// 4.5 s later the room selection, level 1, is loaded.
		Assert.Contains ("level 1 RoomSelectionScene", Game.Run ("wait 4.5"));
	}

	[Fact]
	public void BackDuringTheUltrasoundStopsItsSound ()
	{
		AtTurn (5, "drag UltraSono BellyCollider", "wait 3", "click BackButton", "wait 0.1");
		// Back in the middle of the ultrasound: in the next 2 s no further ultrasound sound is
		// printed.
		Assert.DoesNotContain ("UltraSonoSound", Game.Run ("wait 2"));
	}

	[Fact]
	public void TappingTheBellyLaughsAndBackLeaves ()
	{
		Assert.Contains ("play TouchOnBellySound", Game.Enter ("Clinic", "click BellyColliderForFaceExpression"));
		Assert.Equal ("BigSmileyFace", Face ());
		Game.Run ("click BackButton", "wait 0.1");
		Assert.Equal (1, Application.loadedLevel);
	}
}
