/*
 * Exercises PlayerControl inside a venue built by Venue.Enter after Scenes.Boot. The tests cover
 * camera choice and placement, aim dragging and easing, render modes, HUD switching, the message
 * bar, pause, debug toggles and the video track. Each test boots, enters the venue and then drives
 * it with Host presses, moves, frames and timed runs, reading results from the objects Venue
 * keeps. LastLine returns the latest GL.LINES shape Host recorded, or null if none was drawn, and
 * is how the aim line is checked.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class VenueTests
{
	static Host.Shape LastLine()
	{
		return Host.Drawn.LastOrDefault(shape => shape.mode == GL.LINES);
	}

	[Fact]
	public void TheVenueStartsFromTheSavedLevelWithItsCamerasBallsAndRenderMode()
	{
		Scenes.Boot();
		// Level 7 is saved, and the test expects Venue scene 5 with camera 7 as the only enabled
		// camera.
		PlayerControl pc = Venue.Enter(7);

		Assert.NotNull(GameObject.Find("Venue scene 5"));
		Assert.True(pc.initialised);
		Assert.Same(Venue.Cameras.orbitCamera, pc.orbitCamera);
		Assert.Equal(9, pc.gameCamera.Count);
		Assert.Equal(6.53f, pc.gameCamera[2].orthographicSize);
		Assert.Equal(-40.3932f, pc.gameCamera[5].transform.position.x, 3);
		Assert.Equal(7, pc.currentCamera);
		Assert.Equal(new[] { 7 }, Enumerable.Range(0, 9).Where(i => pc.gameCamera[i].enabled));
		Assert.False(pc.orbitCamera.enabled);
		Assert.Same(pc.gameCamera[7], Venue.Data.proFlareBatch.GameCamera);
		Assert.Equal("Aim Camera", pc.cameraLabel.text);
		Assert.Equal(3, pc.ballProperties.Count);
		Assert.All(pc.ballSprites, sprite => Assert.Same(pc.gameCamera[7], sprite.target));
		// Balls start as meshes with their sprites hidden. The pockets' shader is expected to
		// differ from the Diffuse one BuildVenue gave them.
		Assert.All(pc.ballProperties, ball => Assert.True(ball.renderer.enabled && !ball.ballSprite.gameObject.activeSelf));
		Assert.Equal("Transparent/Bumped Specular", GameObject.Find("Pockets").renderer.material.shader.name);
	}

	[Fact]
	public void APhoneAndAGameWithoutTheFullGameGetTheirOwnCameraSettings()
	{
		GlobalBase GB = Scenes.Boot();
		// A 1136 by 640 screen together with a missing first purchase is expected to give a
		// different camera size and placement from the first test.
		Host.SetScreen(1136, 640);
		GB.IAPGained[0] = false;
		PlayerControl pc = Venue.Enter();

		Assert.NotNull(GameObject.Find("Venue scene 3"));
		Assert.Equal(7.22f, pc.gameCamera[2].orthographicSize);
		Assert.Equal(-41.38836f, pc.gameCamera[5].transform.position.x, 3);
		Assert.Equal(20.23316f, pc.gameCamera[5].transform.eulerAngles.x, 2);
	}

	[Fact]
	public void RenderModesSwapBallsForSpritesAndSwitchFlaresAndCrowd()
	{
		GlobalBase GB = Scenes.Boot();
		PlayerControl pc = Venue.Enter();

		// Render mode 0 swaps ball meshes for sprites, sets vertex-lit rendering and turns off the
		// flares and crowd tweens. Mode 1 keeps the sprites but renders forward.
		GB.Options_Render = 0;
		pc.SetBallSpritesMode();
		Assert.All(pc.ballProperties, ball => Assert.True(!ball.renderer.enabled && ball.ballSprite.gameObject.activeSelf));
		Assert.Equal(RenderingPath.VertexLit, pc.gameCamera[4].renderingPath);
		Assert.False(Venue.Data.flares.activeSelf);
		Assert.False(Venue.Data.flareCamera.enabled);
		Assert.False(Venue.Data.proFlareBatch.enabled);
		Assert.False(Venue.Audience.memberTweens[0].enabled);
		Assert.Equal("Transparent/Cutout/Diffuse", GameObject.Find("Pockets").renderer.material.shader.name);

		GB.Options_Render = 1;
		pc.SetBallSpritesMode();
		Assert.Equal(RenderingPath.Forward, pc.gameCamera[4].renderingPath);
		Assert.True(pc.ballProperties[0].ballSprite.gameObject.activeSelf);
	}

	[Fact]
	public void OptionsInTheVenueSwitchTheBallsAndOpenTheVenuesStore()
	{
		GlobalBase GB = Scenes.Boot();
		PlayerControl pc = Venue.Enter();
		SetCurrentValue render = null, guides = null;
		Host.Build(() =>
		{
			render = Scenes.Widget(SetCurrentValue.UITYPE.RenderQuality, 3);
			guides = Scenes.Widget(SetCurrentValue.UITYPE.Guides, 3);
		});
		// Scenes.Buttons ties each widget method to a toggle so a click calls it. The first click
		// enables ball sprites, and the second is expected to show the Pro Guides store on the
		// engine.
		UIToggle[] buttons = Scenes.Buttons(render.SetRenderQuality1, guides.SetGuidesPro);
		Host.Frame();

		Scenes.Click(buttons[0]);
		Assert.True(pc.ballProperties[0].ballSprite.gameObject.activeSelf);

		Scenes.Click(buttons[1]);
		Assert.Equal("Pro Guides", Scenes.Shown(Venue.Engine));
	}

	[Fact]
	public void DraggingTurnsTheAimCameraAndReleasingEasesItToAStop()
	{
		Scenes.Boot();
		PlayerControl pc = Venue.Enter();
		float start = pc.ShotAngle();

		Host.Press(600f, 400f);
		Host.Frame();
		Host.Move(650f, 400f);
		Host.Frame();
		// A 50-pixel move with rotateSpeed 0.5 gives 50 * 0.5 * 304 * 3 / 768, about 29.688,
		// checked to three places.
		Assert.Equal(50f * 0.5f * 304f * 3f / 768f, pc.targetRot, 3);
		Host.Run(0.2f);
		Assert.NotEqual(start, pc.ShotAngle(), 1);

		Host.Release();
		// Three seconds after release the target has eased to 0, and one more frame leaves the
		// angle unchanged to two places.
		Host.Run(3f);
		Assert.Equal(0f, pc.targetRot);
		float stopped = pc.ShotAngle();
		Host.Frame();
		Assert.Equal(stopped, pc.ShotAngle(), 2);

		Host.Press(600f, 400f);
		Host.Frame();
		// A purely vertical 50-pixel move is expected to set verticalTarget to 1.
		Host.Move(600f, 350f);
		Host.Frame();
		Host.Release();
		Assert.Equal(1f, pc.verticalTarget);
	}

	[Fact]
	public void TouchesOnTheUIOrOutsideTheTouchZoneDoNotTurnTheCamera()
	{
		Scenes.Boot();
		PlayerControl pc = Venue.Enter();

		// Reads targetRot right after the release, before any further frame. The frames between
		// calls let each drag end before the next one starts.
		System.Func<float, float, float, float> drag = (x, y, dx) =>
		{
			Host.Press(x, y);
			Host.Frame();
			Host.Move(x + dx, y);
			Host.Frame();
			Host.Release();
			return pc.targetRot;
		};
		// The first press lands on the MenuButton collider and the next two are expected to fall
		// outside the touch zone. Only the last drag turns the camera.
		Assert.Equal(0f, drag(100f, 700f, 200f));
		Host.Frame();
		Assert.Equal(0f, drag(600f, 60f, 100f));
		Host.Frame();
		Assert.Equal(0f, drag(600f, 740f, 100f));
		Host.Frame();
		Assert.NotEqual(0f, drag(600f, 700f, 100f));
	}

	[Fact]
	public void TheAimCameraOrbitsTheCueBallResetsBehindTheShotAndFollowsReplays()
	{
		GlobalBase GB = Scenes.Boot();
		PlayerControl pc = Venue.Enter();

		// A 90-degree argument, given in radians, is expected to give a shot angle of 270 and to
		// reset the vertical target.
		pc.ResetCamera(Mathf.Deg2Rad * 90f);
		Assert.Equal(270f, pc.ShotAngle(), 2);
		Assert.Equal(0f, pc.verticalTarget);

		pc.cueBall.position = new Vector3(1f, 0.5f, 2f);
		Host.Frame();
		// The camera root follows the cue ball along the table plane, dropping its height of 0.5.
		// The look-at gizmo sits on the ghost ball while aiming and on the cue ball once
		// ReplayState is 1.
		Assert.Equal(new Vector3(1f, 0f, 2f), pc.shotCameraRoot.position);
		Assert.Equal(pc.ghostBall.position, pc.lookAtGizmo.transform.position);

		GB.ReplayState = 1;
		Host.Frame();
		Assert.Equal(pc.cueBall.position, pc.lookAtGizmo.transform.position);
	}

	[Fact]
	public void WhileAimingTheCameraCyclesBetweenAimAndTopDownAndDrawsTheAimLine()
	{
		Scenes.Boot();
		PlayerControl pc = Venue.Enter();
		pc.cueBall.position = new Vector3(0.5f, 0f, 0.25f);

		// From the starting camera 7, the first cycle is expected to reach 0 and the second 2.
		// Camera 2's DrawLine and the flare batch follow that switch.
		pc.CycleCameras();
		Assert.Equal(0, pc.currentCamera);
		pc.CycleCameras();
		Assert.Equal(2, pc.currentCamera);
		Assert.Equal(2, pc.getCurrentCamera());
		Assert.True(pc.gameCamera[2].enabled && pc.gameCamera[2].GetComponent<DrawLine>().enabled);
		Assert.False(pc.gameCamera[0].enabled);
		Assert.Same(pc.gameCamera[2], Venue.Data.proFlareBatch.GameCamera);

		Host.Frame();
		Assert.Equal("Top Down Cam", pc.cameraLabel.text);
		// The aim line runs from the cue ball to the ghost ball that BuildLoader placed at (1, 0,
		// 0).
		Assert.Equal(new[] { new Vector3(0.5f, 0f, 0.25f), new Vector3(1f, 0f, 0f) }, LastLine().vertices);

		// Turning the intro camera on and then off returns to the camera chosen before.
		pc.SetIntroCamera(true);
		pc.SetIntroCamera(false);
		Assert.Equal(2, pc.currentCamera);
	}

	[Fact]
	public void OutsideAimingCamerasCycleZeroToSixAndSwitchingPastTheListKeepsTheCamera()
	{
		GlobalBase GB = Scenes.Boot();
		PlayerControl pc = Venue.Enter();
		// With GameState 1 the cycle runs outside aiming: from 4 it reaches the table end camera,
		// and two more cycles land on 0.
		GB.GameState = 1;

		pc.SwitchCamera(4);
		pc.CycleCameras();
		Host.Frame();
		Assert.Equal("Table End Cam", pc.cameraLabel.text);
		pc.CycleCameras();
		pc.CycleCameras();
		Assert.Equal(0, pc.currentCamera);
		Host.Frame();
		Assert.Equal("Free Cue Cam", pc.cameraLabel.text);

		// Index 9 is past the nine cameras, so camera 0 stays current and its DrawLine is
		// returned.
		DrawLine line = pc.SwitchCamera(9);
		Assert.Equal(0, pc.currentCamera);
		Assert.Same(pc.gameCamera[0].GetComponent<DrawLine>(), line);

		// A camera at height 10 and 10 back, looking at the origin, is pitched by atan(10 / 10),
		// which is 45 degrees.
		pc.SetLookCamera(3, 0f, 10f, -10f, 0f, 0f, 0f);
		Assert.Equal(new Vector3(0f, 10f, -10f), pc.gameCamera[3].transform.position);
		Assert.Equal(45f, pc.gameCamera[3].transform.eulerAngles.x, 2);
	}

	[Fact]
	public void TheHUDIsSetHiddenRestoredAndSwitchedPerMode()
	{
		Scenes.Boot();
		PlayerControl pc = Venue.Enter();

		// Only the fourth flag differs between these two calls, and it drives the spin controls.
		pc.SetHUD(true, true, false, true, true, false, false, false, true, false, false, false, false, false, false, false, false);
		Assert.True(pc._spinControls.activeSelf);
		pc.SetHUD(true, true, false, false, true, false, false, false, true, false, false, false, false, false, false, false, false);
		Assert.False(pc._spinControls.activeSelf);
		Assert.True(pc._powerbar.activeSelf);
		Assert.False(pc._pauseButton.activeSelf);
		Assert.True(pc._cameraCycleButton.activeSelf);

		// Hiding and then restoring the HUD brings back the states the last SetHUD set: power bar
		// and score bar on, pause button off.
		pc.ToggleHUD();
		Assert.True(pc.HUDelements.All(e => !e.activeSelf));
		pc.ToggleHUD();
		Assert.Equal(new[] { true, true, false }, pc.HUDelements.Select(e => e.activeSelf));

		pc.SetReplayHUD(false);
		pc.ToggleReplayHUD();
		Assert.True(pc._replayControls.activeSelf);

		pc.SetInPlayHUD(false, 0);
		Assert.False(pc._shootButton.activeSelf || pc.AISpeedButton.Any(b => b.activeSelf));
		pc.SetAIHUD(true, 1);
		Assert.True(pc._shootButton.activeSelf);
		Assert.Equal(new[] { false, true, false }, pc.AISpeedButton.Select(b => b.activeSelf));

		// After three cycles the first speed button is expected to be the only one shown.
		pc.CycleAISpeedButtons();
		pc.CycleAISpeedButtons();
		pc.CycleAISpeedButtons();
		Assert.Equal(new[] { true, false, false }, pc.AISpeedButton.Select(b => b.activeSelf));
	}

	[Fact]
	public void TheMessageBarSlidesInWithItsTextAndOut()
	{
		Scenes.Boot();
		PlayerControl pc = Venue.Enter();

		// A pipe in the message becomes a line break in the label.
		pc.MessageBarOn("Foul|Four away");
		Assert.Equal("Foul\nFour away", pc.messageBarLabel.text);
		Host.Run(0.1f);
		Assert.Equal(62f, pc.messageBarTweenPosition.from.y);
		Host.Run(1.1f);
		// After the slide-in the bar rests at y 0, and after MessageBarOff it is expected at y
		// 201.
		Assert.Equal(0f, pc.messageBarWidget.transform.localPosition.y);

		pc.MessageBarUpdate("Ball in hand");
		Assert.Equal("Ball in hand", pc.messageBarLabel.text);
		pc.MessageBarOff();
		Host.Run(1.1f);
		Assert.Equal(201f, pc.messageBarWidget.transform.localPosition.y);
	}

	[Fact]
	public void PauseStopsTheEngineAndShowsThePauseMenu()
	{
		Scenes.Boot();
		PlayerControl pc = Venue.Enter();
		pc.CycleCameras();

		pc.Pause();
		Assert.False(Venue.Engine.enabled);
		Assert.True(pc.pauseMenu.activeSelf);
		// Clearing the recorded shapes first makes LastLine reflect only the paused frame, in
		// which no aim line is drawn. A second Pause brings the line back.
		Host.Drawn.Clear();
		Host.Frame();
		Assert.Null(LastLine());

		pc.Pause();
		Host.Frame();
		Assert.False(pc.pauseMenu.activeSelf);
		Assert.NotNull(LastLine());
	}

	[Fact]
	public void DebugTogglesSwitchTableCrowdVenueAndFlares()
	{
		Scenes.Boot();
		PlayerControl pc = Venue.Enter();

		// Together these three toggles hide the table, the audience and the venue. The audience is
		// then shown again before its scripts are switched off.
		pc.ToggleTable();
		pc.ToggleAudience();
		pc.ToggleAA();
		Assert.False(Venue.Data.table.activeSelf || Venue.Data.audience.activeSelf || Venue.Data.venue.activeSelf);
		pc.ToggleAudience();

		pc.ToggleAudienceScripts();
		Assert.False(Venue.Audience.memberTweens[1].enabled);

		// A clap is expected to enable eight of the ten clap tweens.
		pc.Clap();
		Assert.Equal(8, Venue.Audience.clapTweens.Count(t => t.enabled));

		// Turning flares off covers the flare object, the batch, the flare camera and the Unity
		// flares.
		pc.ToggleFlares();
		Assert.False(Venue.Data.flares.activeSelf || Venue.Data.proFlareBatch.enabled || Venue.Data.flareCamera.enabled || Venue.Data.unityFlares.activeSelf);
	}

	[Fact]
	public void TouchingTheVideoTrackHandsItsPositionToTheEngine()
	{
		Scenes.Boot();
		PlayerControl pc = Venue.Enter();
		// The press lands on the VideoTrack collider that BuildLoader placed at (512, 50), so the
		// slider value 0.4 reaches the engine.
		pc.videoTrack.value = 0.4f;

		Host.Press(512f, 50f);
		Host.Frame();

		Assert.True(pc.touchingVideoTrack);
		Assert.Equal(0.4f, Venue.Engine.videoPosition);
	}
}
