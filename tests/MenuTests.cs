/*
 * Drives the title menu scene: the logo fade intro, entry selection with Up and Down, opening and
 * closing the Controls and Credits panels, loading Level_01 with Play, quitting the host on
 * console input, and returning from a level with Back. These tests start in the menu with its
 * intro running, except where Play is called.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	static bool Active(string name) { return Find(name).activeSelf; }

	static UIButton Button(string name) { return Get<UIButton>(name); }

	[Fact]
	public void LogoFadesInAndOutThenTheTitleScreenTakesInput()
	{
		ManualSprite logo = Get<ManualSprite>("Logo");
		Assert.False(Active("AButton"));
		Assert.False(Active("BButton"));
		// Buttons pressed during the intro are ignored, and the title screen stays hidden.
		Run("press A", "press B", "wait 0.5");
		Assert.False(Active("TitleScreen"));
		Assert.Equal(0f, logo.color.a);
		Run("wait 1.5");
		Assert.InRange(logo.color.a, 0.3f, 0.8f);
		Assert.Equal(logo.color.a, Get<SpriteText>("LogoText").color.a);
		Run("wait 1.5");
		Assert.Equal(1f, logo.color.a);
		// Pressing B while the logo fades out does not cut the intro short.
		Run("wait 1.5", "press B");
		Assert.InRange(logo.color.a, 0.2f, 0.8f);
		Assert.False(Active("TitleScreen"));
		Run("wait 1.5");
		Assert.True(Active("TitleScreen"));
		// Once the title shows, only the A button takes input.
		Assert.True(Active("AButton") && Button("AButton").controlIsEnabled);
		Assert.True(Active("BButton") && !Button("BButton").controlIsEnabled);
	}

	[Fact]
	public void UpAndDownChooseTheEntryThatAButtonInvokes()
	{
		// Quit appears twice because Down on the last entry stays on Quit.
		string[] entries = { "Play", "Controls", "Credits", "Quit", "Quit" };
		// The 6.5 s wait matches the intro traced in the first test: 0.5 + 1.5 + 1.5 + 1.5 + 1.5.
		Run("wait 6.5");
		Assert.Equal("Play", Button("AButton").methodToInvoke);
		for (int i = 1; i < entries.Length; ++i)
		{
			Run("press Down");
			Assert.Equal(entries[i], Button("AButton").methodToInvoke);
		}
		// The Up loop runs i from 2 down to -1, giving Credits, Controls, Play, Play; the final
		// press on the first entry stays on Play.
		for (int i = 2; i >= -1; --i)
		{
			Run("press Up");
			Assert.Equal(entries[i < 0 ? 0 : i], Button("AButton").methodToInvoke);
		}
	}

	[Fact]
	public void ControlsAndCreditsPanelsOpenWithAAndCloseWithB()
	{
		Run("wait 6.5");
		foreach (string entry in new[] { "Controls", "Credits" })
		{
			Run("press Down", "press A");
			Assert.True(Active(entry + "_Panel"));
			Assert.False(Active("TitleScreen"));
			Assert.False(Button("AButton").controlIsEnabled);
			Assert.True(Button("BButton").controlIsEnabled);
			// With a panel open, Down, Up and A leave the panel in place.
			Run("press Down", "press Up", "press A");
			Assert.True(Active(entry + "_Panel"));
			Run("press B");
			Assert.True(Active("TitleScreen"));
			Assert.False(Active(entry + "_Panel"));
			Assert.True(Button("AButton").controlIsEnabled);
			Assert.False(Button("BButton").controlIsEnabled);
			Assert.Equal(entry, Button("AButton").methodToInvoke);
		}
	}

	[Fact]
	public void PlayLoadsLevel01()
	{
		Play();
		Assert.Equal("Level_01", GameManager.Instance.CurrentScene);
		Assert.Null(GameObject.Find("Menu"));
		Assert.NotNull(GameObject.Find("Level_01"));
		Assert.True(GameManager.Instance.canQuit);
		Assert.True(GameManager.Instance.skipMenuIntro);
	}

	[Fact]
	public void QuitEndsTheHost()
	{
		// Three Down presses reach Quit, and A invokes it; the later show command must print
		// nothing once the host has ended.
		System.Console.SetIn(new StringReader("wait 6.5\npress Down\npress Down\npress Down\npress A\nshow Menu\n"));
		Host.Main();
		Assert.True(Engine.HasQuit);
		Assert.DoesNotContain("Menu: active", Log.ToString());
	}

	[Fact]
	public void BackFromALevelReturnsToTheMenuWithoutTheIntro()
	{
		// Back on the title screen changes nothing, while A then Back leaves Level_01 for the
		// menu.
		Run("wait 6.5", "press Back");
		Assert.True(Active("TitleScreen"));
		Run("press A", "press Back");
		Assert.Equal("Menu", GameManager.Instance.CurrentScene);
		Assert.Null(Find("Level_01"));
		Assert.False(GameManager.Instance.canQuit);
		// A single frame after returning, the title screen is already active and the logo is
		// transparent, so the intro is skipped.
		Engine.Frame();
		Assert.True(Active("TitleScreen"));
		Assert.Equal(0f, Get<ManualSprite>("Logo").color.a);
		Assert.False(GameManager.Instance.skipMenuIntro);
	}
}
