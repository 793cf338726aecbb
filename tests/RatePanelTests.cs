/*
 * Drives the menu's rate panel with scripted clicks and waits, then checks the panel's visibility,
 * star sprites and heights, the rate or contact button, and the text the run prints. Each test
 * starts by clicking Rate so the panel is open before anything else happens.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RatePanelTests
{
	[Fact]
	public void RateOpensThePanelAndTheMenuCantBePressed ()
	{
		// Play and Nothing are clicked while the panel is open, so the output must report both as
		// blocked and the level index must stay at the menu's 0.
		var output = Game.Play ("click Rate", "click Play", "click Nothing", "wait 0.1");
		Assert.True (Game.Find ("RatePanel").activeSelf);
		Assert.Contains ("Play can't be pressed", output);
		Assert.Contains ("no Nothing here", output);
		Assert.Equal (0, Application.loadedLevel);
	}

	[Theory]
	[InlineData ("Star2", 2, "Contact", "open mailto:support@studio.example?subject=bla&body=bla")]
	[InlineData ("Star4", 4, "Rate", "open \n")]
	public void StarsFillUpToTheChosenOneAndPickRateOrContact (string star, int filled, string button, string opened)
	{
		Game.Play ("click Rate", "click " + star);
		var stars = Enumerable.Range (1, 5).Select (i => Game.Find ("Star" + i)).ToArray ();
		var panel = Game.Find ("RatePanel").GetComponent<RatePanel> ();
		// For Star2, stars 1 and 2 must show FillStar at FillStarY and stars 3 to 5 BlankStar at
		// BlankStarY; Star4 fills 1 to 4.
		Assert.All (stars.Take (filled), s => Assert.Equal (("FillStar", panel.FillStarY), (Game.Sprite (s.name).name, s.transform.localPosition.y)));
		Assert.All (stars.Skip (filled), s => Assert.Equal (("BlankStar", panel.BlankStarY), (Game.Sprite (s.name).name, s.transform.localPosition.y)));
		// Two stars expect the Contact sprite, four the Rate sprite.
		Assert.Equal (button, Game.Sprite ("RateContactButton").name);
		var output = Game.Run ("click RateContactButton", "wait 0.1");
		Assert.Contains (opened, output);
		// After opening the link, the run must end by reloading level 0, leaving no panel.
		Assert.EndsWith ("level 0 MenuScene\n", output);
		Assert.False (Game.Find ("RatePanel"));
	}

	[Fact]
	public void CloseReloadsTheMenu ()
	{
		Assert.Equal ("level 0 MenuScene\n", Game.Play ("click Rate", "click Close", "wait 0.1"));
	}
}
