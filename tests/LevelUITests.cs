/*
 * Drives the in-level interface through scripted input: the mood menu on the left trigger, the
 * body menu on the right trigger, the colour flash when a mood is picked up, the new-mood caption
 * fade, and the sliding menu component on its own in every direction. xUnit builds a new instance
 * per test, so the constructor's Play call starts each test inside a level. Run takes commands
 * that hold, press or release buttons, wait a number of seconds, or send a message to LevelUI. The
 * assertions then read scales, child names, positions and colours from scene objects found by
 * name.
 */
using System;
using UnityEngine;
using Xunit;

public class LevelUITests : GameTest
{
	public LevelUITests() { Play(); }

	static Vector3 Scale(string name) { return Find(name).transform.localScale; }

	/// <summary>
	/// Horizontal distance from a menu's origin to an icon; positive means the icon lies to the
	/// right of the menu, negative to the left.
	/// </summary>
	static float OffsetX(string icon, string menu) { return Find(icon).transform.position.x - Find(menu).transform.position.x; }

	static GameManager.PlayerMood Mood { get { return GameManager.Instance.playerMood; } }

	[Fact]
	public void MoodMenuListsHeldMoodsAndAppliesTheChosenOne()
	{
		// Two moods are added beside the starting one, and the 2 second wait lets the pickup flash
		// end before the trigger is held; half a second then lets the menu open fully.
		Run("send LevelUI AddItem Sad", "send LevelUI AddItem Angry", "wait 2", "hold LT", "wait 0.5");
		Assert.Equal(7.2f, Scale("MoodBG").x, 3);
		Assert.Equal(new[] { "SadIcon(Clone)", "AngryIcon(Clone)" }, Children("MoodBG"));
		// Icons sit 3.6 apart, 3.2 and 6.8 right of the menu; one icon is listed per held mood
		// other than the current one.
		Assert.Equal(3.2f, OffsetX("SadIcon(Clone)", "MoodMenu"), 3);
		Assert.Equal(6.8f, OffsetX("AngryIcon(Clone)", "MoodMenu"), 3);
		// Y picks Sad, and the starting mood Happy then takes the slot Sad left, ahead of Angry.
		Run("press Y");
		Assert.Equal(GameManager.PlayerMood.Sad, Mood);
		Assert.Equal(Color.blue, Get<ManualSprite>("CurrentMood").color);
		Assert.Equal(new[] { "HappyIcon(Clone)", "AngryIcon(Clone)" }, Children("MoodBG"));
		// Icons are gone within 0.02 s of release, while the background needs the full half second
		// to shrink back to 1.
		Run("release LT", "wait 0.02");
		Assert.Empty(Children("MoodBG"));
		Run("wait 0.5");
		Assert.Equal(1f, Scale("MoodBG").x);
	}

	[Fact]
	public void MoodMenuRules()
	{
		// Only the starting mood held: the menu opens half a unit wider, with no icon.
		Run("hold LT", "wait 0.5");
		Assert.Equal(1.5f, Scale("MoodBG").x);
		Assert.Empty(Children("MoodBG"));
		// A is pressed with Sad held, yet the mood stays Happy; the menu only changes mood on Y
		// here.
		Run("release LT", "wait 0.5", "send LevelUI AddItem Sad", "wait 2", "hold LT", "wait 0.5", "press A");
		Assert.Equal(GameManager.PlayerMood.Happy, Mood);
		// Y stands for Sad even when it is already set: the second press only logs that and leaves
		// the mood and the single Happy icon as they were.
		Run("press Y", "press Y");
		Assert.Contains("Mood already set to Sad", Log.ToString());
		Assert.Equal(GameManager.PlayerMood.Sad, Mood);
		Assert.Equal(new[] { "HappyIcon(Clone)" }, Children("MoodBG"));
		// The message form applies the mood, then closes the open menu; a full pull opens it again.
		Run("hold LT 0.5");
		Find("LevelUI").SendMessage("UseItem", new object[] { "Happy" });
		Run("wait 0.5");
		Assert.Equal(GameManager.PlayerMood.Happy, Mood);
		Assert.False(Get<UISlidingMenu>("MoodMenu").IsExtended);
		Assert.Equal(1f, Scale("MoodBG").x);
		Run("hold LT", "wait 0.5");
		Assert.True(Get<UISlidingMenu>("MoodMenu").IsExtended);
	}

	[Fact]
	public void PickingUpAMoodFlashesItsColour()
	{
		ManualSprite mood = Get<ManualSprite>("CurrentMood");
		// At 0.125 s the sprite is green, and then it alternates with blue at each quarter second:
		// samples fall at 0.375, 0.625 and so on up to 1.625 s.
		Run("send LevelUI AddItem Sad", "wait 0.125");
		Assert.Equal(Color.green, mood.color);
		foreach (Color expected in new[] { Color.blue, Color.green, Color.blue, Color.green, Color.blue, Color.green })
		{
			Run("wait 0.25");
			Assert.Equal(expected, mood.color);
		}
	}

	[Fact]
	public void NewMoodTextFadesInHoldsAndFadesOut()
	{
		SpriteText text = Get<SpriteText>("CameraText");
		ManualSprite background = Get<ManualSprite>("CameraTextBG");
		// After one frame of about 0.0167 s the alpha is 0.04, so it climbs by roughly 2.4 per
		// second and is fully opaque well inside the next 0.9 s wait.
		Run("send LevelUI ShowText Sad", "wait 0.0167");
		Assert.Equal("New Mood:\nSad", text.Text);
		Assert.Equal(0.04f, text.color.a, 3);
		Run("wait 0.9");
		Assert.Equal(1f, text.color.a);
		Assert.Equal(0.5f, background.color.a, 1);
		Run("wait 0.4");
		Assert.Equal(1f, text.color.a);
		Run("wait 1.2");
		// A range is used because the fade-out settles only near zero, not exactly on it.
		Assert.InRange(text.color.a, -0.03f, 0.03f);
		Assert.InRange(background.color.a, -0.03f, 0.03f);
	}

	[Fact]
	public void BodyMenuSwitchesTheBody()
	{
		SimulatePlayerBody player = Get<SimulatePlayerBody>("Player");
		Run("hold RT", "wait 0.5");
		// With the single Stretch icon the background is 3.6 wide, and the icon sits 3.2 to the
		// left of the menu, opposite to the mood menu.
		Assert.Equal(3.6f, Scale("BodyBG").x, 3);
		Assert.Equal(-3.2f, OffsetX("StretchPlayerBody(Clone)", "BodyMenu"), 3);
		// LB picks Stretch and RB picks Normal; a repeated LB only logs that the body is already
		// set.
		Run("press LB");
		Assert.Equal(PlayerController.PlayerBody.Stretch, player.pBody);
		Assert.Equal(new[] { "NormalPlayerBody(Clone)" }, Children("BodyBG"));
		Run("press LB");
		Assert.Contains("Body already set to Stretch", Log.ToString());
		Run("press RB");
		Assert.Equal(PlayerController.PlayerBody.Normal, player.pBody);
		Run("release RT", "wait 0.5");
		Assert.Equal(1f, Scale("BodyBG").x);
		Assert.Empty(Children("BodyBG"));
		// The message form switches the body and closes the menu; a full pull opens it again.
		Run("hold RT", "wait 0.5", "hold RT 0.5");
		Find("LevelUI").SendMessage("UsePlayerBody", new object[] { "Stretch" });
		Run("wait 0.5");
		Assert.Equal(PlayerController.PlayerBody.Stretch, player.pBody);
		Assert.False(Get<UISlidingMenu>("BodyMenu").IsExtended);
		Run("hold RT", "wait 0.5");
		Assert.True(Get<UISlidingMenu>("BodyMenu").IsExtended);
	}

	/// <summary>
	/// Counts the callbacks that ToggleMenu invokes by method name on this component.
	/// </summary>
	class Probe : MonoBehaviour
	{
		public int shown, hidden;
		void Shown() { ++shown; }
		void Hidden() { ++hidden; }
	}

	[Fact]
	public void SlidingMenusSlideOpenAndShutInEveryDirection()
	{
		// Right, Left, Up, Down: the scale each reaches open, then shut, from a background of scale (2, 0.5).
		Vector3[] open = { new Vector3(3f, 0.5f, 1f), new Vector3(3f, 0.5f, 1f), new Vector3(2f, 3f, 1f), new Vector3(2f, -3f, 1f) };
		// Right and Left both widen x to EndWidth 3. Up raises y to 3, while Down drives y
		// negative, to -3 open and -0.5 shut.
		Vector3[] shut = { new Vector3(2f, 0.5f, 1f), new Vector3(2f, 0.5f, 1f), new Vector3(2f, 0.5f, 1f), new Vector3(2f, -0.5f, 1f) };
		foreach (UISlidingMenu.SlidingDirection direction in Enum.GetValues(typeof(UISlidingMenu.SlidingDirection)))
		{
			UISlidingMenu menu = new GameObject("Slider").AddComponent<UISlidingMenu>();
			Probe probe = menu.gameObject.AddComponent<Probe>();
			menu.direction = direction;
			menu.menuBG = new GameObject("Background").AddComponent<ManualSprite>();
			menu.menuBG.transform.localScale = new Vector3(2f, 0.5f, 1f);
			menu.EndWidth = 3f;
			Engine.Frame();
			// The shown callback fires only once extension finishes (0 right away, 1 after the
			// wait), but the hidden callback fires at once on the closing toggle.
			menu.ToggleMenu(probe, "Shown", "Hidden");
			Assert.True(menu.Extending);
			Assert.Equal(0, probe.shown);
			Run("wait 0.5");
			Assert.Equal(1, probe.shown);
			Assert.Equal(open[(int)direction], menu.menuBG.transform.localScale);
			menu.ToggleMenu(probe, "Shown", "Hidden");
			Assert.Equal(1, probe.hidden);
			Assert.True(menu.Extending);
			Run("wait 0.5");
			Assert.False(menu.Extending || menu.IsExtended);
			Assert.Equal(shut[(int)direction], menu.menuBG.transform.localScale);
		}
	}
}
