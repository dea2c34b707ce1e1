/*
 * Tests smaller scene components one at a time on the host: the DrawLine overlay, PocketManager
 * rails, the ShotAngle dial, spin, the FPS meter, and scene helpers for render queues, fog, sort
 * mode and flare lights. Each test resets the host, builds its objects, and advances frames or run
 * time. It then checks transforms, labels, settings, or the shapes the host recorded as drawn.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PartsTests
{
	/// <summary>
	/// Resets the host and puts a DrawLine on a camera named GameCamera; Init gives it its material
	/// before any line is added.
	/// </summary>
	static DrawLine Lines()
	{
		Host.Reset();
		DrawLine lines = null;
		Host.Build(() => lines = Scenes.Add<Camera>("GameCamera").gameObject.AddComponent<DrawLine>());
		lines.Init(new Material(Shader.Find("Lines")));
		return lines;
	}

	[Fact]
	public void ShotLinesAreDrawnAfterRenderThenCleared()
	{
		DrawLine lines = Lines();
		Assert.False(lines.enabled);
		// The Rect gives two ground-plane points, (x, y) and (width, height), drawn at (0,0,0) and
		// (1,0,2).
		lines.AddLine(new Rect(0f, 0f, 1f, 2f), Color.white);
		// Wide lines take x,z pairs and RGBA colours: a red segment from (0,0) to (1,0), then a
		// green one glued on from (1,0) to (1,1).
		lines.AddWideLine(new[] { 0f, 0f, 1f, 0f }, new[] { 1f, 0f, 0f, 1f });
		lines.AddWideLineGlueToLast(new[] { 1f, 0f, 1f, 1f }, new[] { 0f, 1f, 0f, 1f });
		Host.Frame();

		Assert.Equal(new[] { Vector3.zero, new Vector3(1f, 0f, 2f) }, Host.Drawn.Single(s => s.mode == GL.LINES).vertices);
		Host.Shape quads = Host.Drawn.Single(s => s.mode == GL.QUADS);
		Assert.Equal(8, quads.vertices.Count);
		// Each quad is raised 0.001 and reaches 0.025 to each side of its line, making a 0.05-wide
		// strip.
		Assert.Equal(new Vector3(0f, 0.001f, 0.025f), quads.vertices[0]);
		Assert.Equal(new Vector3(1f, 0.001f, -0.025f), quads.vertices[2]);
		// The glued quad begins on the previous quad's end vertices. Its first two vertices stay
		// red (r = 1) and its last two turn green (r = 0).
		Assert.Equal(quads.vertices[3], quads.vertices[4]);
		Assert.Equal(quads.vertices[2], quads.vertices[5]);
		Assert.Equal(new[] { 1f, 1f, 0f, 0f }, quads.colors.Skip(4).Select(c => c.r));

		// Lines are drawn for one frame only: after clearing the record, the next frame draws
		// nothing.
		Host.Drawn.Clear();
		Host.Frame();
		Assert.Empty(Host.Drawn.SelectMany(s => s.vertices));
	}

	[Fact]
	public void ShotLinesPastTheCapacityKeepReplacingTheLastSlot()
	{
		DrawLine lines = Lines();
		// 1300 lines go in, but only 1279 are drawn, the last at x = 1278.
		for (int i = 0; i < 1300; i++)
		{
			lines.AddLine(new Rect(i, 0f, i, 1f), Color.white);
		}
		Host.Frame();

		Host.Shape[] drawn = Host.Drawn.Where(s => s.mode == GL.LINES).ToArray();
		Assert.Equal(1279, drawn.Length);
		Assert.Equal(1278f, drawn.Last().vertices[0].x);
	}

	[Fact]
	public void PocketRailsLineBallsUpAndCloseTheGaps()
	{
		Host.Reset();
		PocketManager pockets = Scenes.Add<PocketManager>("Pockets");
		pockets.rail = new[] { Scenes.Add<BallOnRail>("Rail0"), Scenes.Add<BallOnRail>("Rail1") };
		// Rail 1 sits at x = 5, so its balls are easy to tell from rail 0's.
		pockets.rail[1].transform.position = new Vector3(5f, 0f, 0f);
		Transform red1 = new GameObject("red1").transform, red2 = new GameObject("red2").transform, blue = new GameObject("blue").transform;

		pockets.AddBall(0, "red1", red1);
		pockets.AddBall(0, "red2", red2);
		pockets.AddBall(1, "blue", blue);
		// Balls on a rail stack along z, 0.0525 apart from the rail's origin: red1 is at zero and
		// red2 at 0.0525.
		Assert.Equal(new Vector3(0f, 0f, 0.0525f), red2.position);
		Assert.Equal(new Vector3(5f, 0f, 0f), blue.position);

		// Removing the front ball moves red2 up to zero and drops its name from rail 0 only.
		pockets.RemoveBall("red1");
		Assert.Equal(Vector3.zero, red2.position);
		Assert.Equal(new[] { "red2" }, pockets.rail[0].ballNames);
		Assert.Equal(new[] { "blue" }, pockets.rail[1].ballNames);

		pockets.RemoveAllBalls();
		Assert.Empty(pockets.rail[0].balls.Concat(pockets.rail[1].balls));
	}

	[Fact]
	public void TheShotAngleDialFollowsADragWithinItsRange()
	{
		Host.Reset();
		ShotAngle dial = null;
		Host.Build(() =>
		{
			// A collider centred on the 1024×768 screen and large enough to cover it, so any press
			// not caught by a nearer collider reaches the dial.
			dial = Venue.UICollider("Dial", 512f, 384f, 2000f, 2000f).AddComponent<ShotAngle>();
			dial.UICamera = Scenes.Add<Camera>("UICamera");
			dial.UICamera.orthographic = true;
			dial.UICamera.orthographicSize = 384f;
			dial.UICamera.transform.position = new Vector3(0f, 0f, -10f);
			dial.UILayer = 1 << Venue.UILayer;
			dial.root = new GameObject("DialRoot").transform;
			dial.angleValue = Scenes.Add<UILabel>("AngleValue");
			// Placed at z = -5, nearer the camera than the dial, so presses on it hit this
			// collider first.
			Venue.UICollider("Other", 100f, 100f, 50f, 50f).transform.position += new Vector3(0f, 0f, -5f);
		});

		// A press 100 px right and up from the centre turns the root to 45° and shows 0.63 after a
		// second.
		Host.Press(612f, 484f);
		Host.Run(1f);
		Assert.Equal("0.63", dial.angleValue.text);
		Assert.Equal(45f, dial.root.eulerAngles.z, 1);

		// After further drags the value reaches 1.00, its upper limit.
		Host.Move(532f, 497f);
		Host.Run(1f);
		Host.Move(612f, 334f);
		Host.Run(0.5f);
		Assert.Equal("1.00", dial.angleValue.text);

		Host.Release();
		Host.Frame();
		dial.Reset();
		// A press that starts on the nearer collider never drives the dial, so after Reset it
		// stays at 0.00.
		Host.Press(100f, 100f);
		Host.Frame();
		Host.Move(612f, 484f);
		Host.Run(0.5f);
		Assert.Equal("0.00", dial.angleValue.text);
	}

	[Fact]
	public void SpinOrbitsItsTargetOrTurnsInPlaceAboutItsLastLocalAxis()
	{
		Host.Reset();
		spin orbit = null, inPlace = null;
		Host.Build(() =>
		{
			new GameObject("Centre");
			orbit = Scenes.Add<spin>("Orbiter");
			orbit.transform.position = new Vector3(1f, 0f, 0f);
			orbit.target = "Centre";
			orbit.rate = 90f;
			inPlace = Scenes.Add<spin>("Turner");
			inPlace.target = string.Empty;
			inPlace.rate = 90f;
			inPlace.localUp = inPlace.localFront = true;
		});

		// At 90° per second, one second takes the orbiter from (1,0,0) to (0,0,-1) around Centre.
		// The turner, with an empty target, stays put. With both local flags set it turns about
		// its forward axis, so its up goes to (-1,0,0).
		Host.Run(1f);

		Assert.Equal(new Vector3(0f, 0f, -1f), orbit.transform.position);
		Assert.Equal(Vector3.zero, inPlace.transform.position);
		Assert.Equal(new Vector3(-1f, 0f, 0f), inPlace.transform.up);
	}

	[Fact]
	public void TheFPSMeterSitsOnScreenAndAveragesEachInterval()
	{
		Host.Reset();
		FPS meter = null;
		Host.Build(() => meter = Scenes.Add<GUIText>("FPS").gameObject.AddComponent<FPS>());
		Host.Frame();
		Assert.Equal(256f, meter.guiText.pixelOffset.x);
		Assert.Equal(376f, meter.guiText.pixelOffset.y);
		// Reads 30 before any interval has been measured; after 2.1 s of run time it averages 60.
		Assert.Equal(30f, meter.fps);

		Host.Run(2.1f);
		Assert.Equal(60f, meter.fps, 2);
	}

	[Fact]
	public void SceneHelpersSetQueuesFogSortModeFlareLightsAndCounts()
	{
		Host.Reset();
		RenderSettings.fog = false;
		SetRenderQueue queue = null;
		ForceOrthographicSortMode sort = null;
		UFlareGenerator generator = null;
		parcheck check = null;
		// Each shared material takes its own entry of queues in order (3100, 3200) rather than the
		// single queue value 3000.
		Material first = new Material(Shader.Find("A")), second = new Material(Shader.Find("B"));
		Host.Build(() =>
		{
			queue = Scenes.Add<MeshRenderer>("Quad").gameObject.AddComponent<SetRenderQueue>();
			queue.renderer.sharedMaterials = new[] { first, second };
			queue.queue = 3000;
			queue.queues = new[] { 3100, 3200 };
			Scenes.Add<SetupFog>("NoFog");
			sort = Scenes.Add<Camera>("SpriteCamera").gameObject.AddComponent<ForceOrthographicSortMode>();
			generator = Scenes.Add<UFlareGenerator>("Lights");
			generator.cam = new GameObject("PreviewCamera");
			generator.lightA = new GameObject("lightA");
			generator.lightB = new GameObject("lightB");
			Scenes.Add<ProFlare>("IS3_CoboltFlare").transform.position = new Vector3(1f, 2f, 3f);
			Scenes.Add<ProFlare>("WhiteFlare");
			check = Scenes.Add<parcheck>("Parens");
		});
		// The preview camera is already inactive once the build finishes, before any frame.
		Assert.False(generator.cam.activeSelf);
		Host.Frame();

		Assert.Equal(new[] { 3100, 3200 }, new[] { first.renderQueue, second.renderQueue });
		Assert.False(RenderSettings.fog);
		Assert.Equal(new[] { 6, 6 }, new[] { check.inCount, check.outCount });

		// A second SetupFog with useFog set turns fog on and sets its start distance.
		Host.Build(() => Scenes.Add<SetupFog>("Fog").useFog = true);
		Host.Frame();
		Assert.True(RenderSettings.fog);
		Assert.Equal(834f, RenderSettings.fogStartDistance);

		sort.ForceOrthographic();
		Assert.Equal(TransparencySortMode.Orthographic, sort.GetComponent<Camera>().transparencySortMode);

		// Generate is a one-shot flag: two frames later it is cleared, and each ProFlare has one
		// child clone. The flare named IS3_CoboltFlare gets a lightB clone at its own position.
		generator.Generate = true;
		Host.Frame();
		Host.Frame();
		Assert.Equal(2, generator.transform.childCount);
		Transform cobalt = generator.transform.Cast<Transform>().Single(t => t.name == "lightB(Clone)");
		Assert.Equal(new Vector3(1f, 2f, 3f), cobalt.position);
		Assert.False(generator.Generate);
	}
}
