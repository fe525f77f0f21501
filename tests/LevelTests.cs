/*
 * Plays into Level_01 before each test, then drives it with host commands, direct calls and
 * Engine.Frame. The tests check the swinging block, the ghost hidden while R is held, camera moves
 * between the three rooms, the door switch, and the exits from Level_01 to Level_02 and then to
 * Menu.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	public LevelTests() { Play(); }

	static Vector3 Eye { get { return Find("_CameraController").transform.position; } }

	/// <summary>
	/// NodeManager.OpenDoor deactivates the door object, so an open door is one whose activeSelf is
	/// false.
	/// </summary>
	static bool DoorOpen(string room, Node.DoorSide side) { return !Get<Node>(room).doors[(int)side].activeSelf; }

	// Sends the camera to a node and records its position each frame until it is done moving.
	static List<Vector3> Slide(string node)
	{
		Run("send _CameraController MoveToNode " + node);
		List<Vector3> path = new List<Vector3>();
		do
		{
			Engine.Frame();
			path.Add(Eye);
		} while (!CameraController.Instance.IsDoneMoving() && path.Count < 60);
		return path;
	}

	[Fact]
	public void BlockSwingsOnXOrOnZ()
	{
		// Reset drops the level that Play loaded, so the block runs alone.
		Engine.Reset();
		blockmove block = new GameObject("Block").AddComponent<blockmove>();
		block.moveOnX = true;
		block.transform.localPosition = new Vector3(0f, 1f, 2f);
		float[] expected = { -5f, 0f, 5f, 0f };
		for (int second = 0; second < 4; ++second)
		{
			// The first check comes after one frame, and each later check comes 60 frames, or one
			// second, further on.
			for (int frame = second == 0 ? 1 : 60; frame > 0; --frame) Engine.Frame();
			Assert.Equal(new Vector3(expected[second], 1f, 2f), block.transform.localPosition);
		}
		block.moveOnX = false;
		// Half a second after switching to z, the test expects x back at 0 and z at -2.5 to three
		// decimals.
		Run("wait 0.5");
		Assert.Equal(0f, block.transform.localPosition.x);
		Assert.Equal(-2.5f, block.transform.localPosition.z, 3);
	}

	[Fact]
	public void GhostIsHiddenWhileRIsHeld()
	{
		Renderer ghost = Get<Renderer>("Ghost");
		// hold runs no frame, so one is run before checking.
		Run("hold R");
		Engine.Frame();
		Assert.False(ghost.enabled);
		Run("wait 0.5");
		Assert.False(ghost.enabled);
		Run("release R");
		Engine.Frame();
		Assert.True(ghost.enabled);
	}

	[Fact]
	public void CameraSlidesFromRoomToRoom()
	{
		List<Vector3> path = Slide("Room2");
		// Room2 is 10 along x, so the move takes 11 to 13 frames, with x rising by at most 1 each
		// frame.
		Assert.InRange(path.Count, 11, 13);
		for (int i = 1; i < path.Count; ++i) Assert.InRange(path[i].x - path[i - 1].x, 0f, 1f);
		Assert.Equal(new Vector3(10f, 26f, 0f), path[path.Count - 1]);
		Assert.Equal("Room2", CameraController.Instance.CurrentNode.name);
		path = Slide("Room1");
		for (int i = 1; i < path.Count; ++i) Assert.InRange(path[i].x - path[i - 1].x, -1f, 0f);
		Assert.Equal(new Vector3(0f, 26f, 0f), path[path.Count - 1]);
		// Diagonal: along z first, then x.
		path = Slide("Room3");
		// This is the first frame with x above 0. z must already be 10 there, and an index above 0
		// shows the move began along z.
		int alongX = path.FindIndex(p => p.x > 0f);
		Assert.True(alongX > 0);
		Assert.Equal(10f, path[alongX].z);
		Assert.Equal(new Vector3(10f, 26f, 10f), path[path.Count - 1]);
		// An unknown node starts no move.
		Run("send _CameraController MoveToNode Nowhere", "wait 0.1");
		Assert.True(CameraController.Instance.IsDoneMoving());
		Assert.Equal(new Vector3(10f, 26f, 10f), Eye);
	}

	[Fact]
	public void CameraRules()
	{
		Run("send _CameraController MoveToNode Room1");
		Engine.Frame();
		Assert.True(CameraController.Instance.IsDoneMoving());
		Assert.Equal(new Vector3(0f, 26f, 0f), Eye);
		CameraController.Instance.MoveImmediately(new Vector3(4f, 3f, 7f));
		// The test expects y held at 26 and z set 0.5 lower than asked.
		Assert.Equal(new Vector3(4f, 26f, 6.5f), Eye);
		// Back in the menu there is no camera: the prefab is made, once.
		Run("press Back");
		// The copy must carry the underscored name and be returned again on a second call.
		CameraController made = CameraController.Instance;
		Assert.Equal("_CameraController", made.name);
		Assert.Same(made, CameraController.Instance);
	}

	[Fact]
	public void DoorSwitchOpensTheEastDoorOfItsNode()
	{
		Run("send DoorSwitch Unlock");
		Assert.True(DoorOpen("Room1", Node.DoorSide.East));
		Assert.False(DoorOpen("Room1", Node.DoorSide.North) || DoorOpen("Room1", Node.DoorSide.South) || DoorOpen("Room1", Node.DoorSide.West));
		Assert.False(DoorOpen("Room2", Node.DoorSide.East));
		// The test expects UpdateNode to move the switch to Room2, index 1 of its list, so the
		// same Unlock then opens Room2's East door.
		Run("send DoorSwitch UpdateNode", "send DoorSwitch Unlock");
		Assert.True(DoorOpen("Room2", Node.DoorSide.East));
	}

	[Fact]
	public void DoorSwitchRules()
	{
		UnlockDoor doorSwitch = Get<UnlockDoor>("DoorSwitch");
		doorSwitch.node = "Room9";
		doorSwitch.Unlock();
		// Room9 is no node, so no door child of a node may have gone inactive.
		Assert.DoesNotContain(Engine.Objects, go => !go.activeSelf && go.transform.parent != null && go.transform.parent.GetComponent<Node>() != null);
		doorSwitch.nodesIndex = 2;
		doorSwitch.UpdateNode();
		doorSwitch.nodes.Clear();
		doorSwitch.nodesIndex = 0;
		doorSwitch.UpdateNode();
		Assert.Equal("Room9", doorSwitch.node);
	}

	[Fact]
	public void ExitLoadsLevel02WhoseExitLeadsToTheMenu()
	{
		// wait 0.02 runs one frame, which is enough to load Level_02 and destroy Level_01's root.
		Run("send Exit LoadNext", "wait 0.02");
		Assert.Equal("Level_02", GameManager.Instance.CurrentScene);
		Assert.Null(Find("Level_01"));
		Slide("Room2");
		Assert.Equal(new Vector3(10f, 26f, 0f), Eye);
		Run("send DoorSwitch Unlock", "hold RT", "wait 0.5");
		Assert.True(DoorOpen("Room1", Node.DoorSide.East));
		Assert.Equal(3.6f, Find("BodyBG").transform.localScale.x, 3);
		Run("send Exit LoadNext", "wait 0.1");
		Assert.Equal("Menu", GameManager.Instance.CurrentScene);
		Assert.True(Find("TitleScreen").activeSelf);
	}

	[Fact]
	public void ExitWithNoLevelToLoadStays()
	{
		Get<LoadNextLevel>("Exit").levelToLoad = string.Empty;
		Run("send Exit LoadNext", "wait 0.1");
		Assert.Contains("The level to load is empty!", Log.ToString());
		Assert.Equal("Level_01", GameManager.Instance.CurrentScene);
		Assert.NotNull(Find("Level_01"));
	}
}
