/*
 * Checks the map camera's touch panning in a mission scene by running one-frame touch commands and
 * reading the camera's position after each drag.
 */
using UnityEngine;
using Xunit;

public class CameraTests {

	static Vector3 Drag (string touches)
	{
		MissionScene.Run ("touch " + touches);
		return GameObject.Find ("camera").transform.localPosition;
	}

	[Fact]
	public void ADragPansAgainstItAndOpposedFingersCancel ()
	{
		MissionScene.Start (3);
		Assert.Equal (new Vector3 (-2, 1, 0), Drag ("10 -5"));
		Assert.Equal (new Vector3 (-2, 1, 0), Drag ("10 -5 -10 5"));
	}

	[Fact]
	public void AVisibleUpBoundaryPushesTheCameraDown ()
	{
		MissionScene.Start (3);
		// At y 80 the up boundary at 75 lies within the camera's half height of 10, so it counts
		// as visible.
		Assert.Equal (new Vector3 (0, 80, 0), Drag ("0 -400"));
		Assert.Equal (new Vector3 (0, 40, 0), Drag ("0 -5"));
	}
}
