/*
 * Checks the menu, level 0, through Game.Play, which starts afresh and plays commands with no walk
 * through other scenes first. It covers the Play button, the FBLike link, the screenshot that
 * Share writes, and the reply to a mistyped command.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void PlayLoadsTheRoomSelectionWithTheButtonSound ()
	{
		var output = Game.Play ("click Play", "wait 0.1");
		Assert.Contains ("play ButtonSound", output);
		Assert.Equal (1, Application.loadedLevel);
	}

	[Fact]
	public void FacebookLikeOpensThePage ()
	{
		Assert.Contains ("open Link to your game's facebook page.", Game.Play ("click FBLike"));
	}

	[Fact]
	public void ShareWritesAScreenshotNamedByTheTime ()
	{
		var before = DateTime.Now.AddSeconds (-1);
		Game.Play ("click Share", "wait 0.1");
		var png = new DirectoryInfo (Application.persistentDataPath).GetFiles ("????-??-??-??????.png").Single (f => f.LastWriteTime >= before);
		var bytes = File.ReadAllBytes (png.FullName);
		Assert.Equal (new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, bytes.Take (4));
		// In a PNG, width and height are big-endian at bytes 16 to 23 of the IHDR chunk; the low
		// two bytes of each suffice for 800 by 480.
		Assert.Equal (Screen.width, (bytes [18] << 8) | bytes [19]);
		Assert.Equal (Screen.height, (bytes [22] << 8) | bytes [23]);
		png.Delete ();
	}

	[Fact]
	public void AMistypedCommandListsTheCommandsAndChangesNothing ()
	{
		Assert.StartsWith ("commands: click NAME", Game.Play ("clik Play", "click Play soon", "wait 0.1"));
		Assert.Equal (0, Application.loadedLevel);
	}
}
