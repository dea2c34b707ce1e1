// Builds the VenueLoader scene and the venue scenes it loads, the way the engine would.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Scene builders shared by the venue tests. The static fields keep the objects from the last build
/// so tests can reach them.
/// </summary>
public static class Venue
{
	/// <summary>
	/// Layer index for UI colliders; PlayerControl receives it as the mask 1 &lt;&lt; 5.
	/// </summary>
	public const int UILayer = 5;

	public static PlayerControl Player;
	public static ObbevikTest Engine;
	public static CameraManager Cameras;
	public static VenueData Data;
	public static AudienceManager Audience;

	// The point on an orthographic UI camera that a screen position falls on.
	public static Vector3 UIPoint(float x, float y)
	{
		// Screen.width / 2 is integer division, so an odd width rounds down. On a 1024 by 768
		// screen, (512, 50) maps to (0, -334, 0).
		return new Vector3(x - Screen.width / 2, y - Screen.height / 2, 0f);
	}

	/// <summary>
	/// A UI-layer box collider centred on the given screen point and sized in pixels, so that rays
	/// from the UI camera can hit it.
	/// </summary>
	public static GameObject UICollider(string name, float x, float y, float width, float height)
	{
		GameObject go = new GameObject(name) { layer = UILayer };
		go.transform.position = UIPoint(x, y);
		go.AddComponent<BoxCollider>().size = new Vector3(width, height, 1f);
		return go;
	}

	// Loads the VenueLoader scene of a booted game; the saved practice level picks the venue.
	public static PlayerControl Enter(int practiceLevel = 0)
	{
		// Saved before loading so the loader can read it. The tests expect level 7 to reach Venue
		// scene 5 and level 0 to reach Venue scene 3.
		PlayerPrefs.SetInt("CurrentPracticeLevel", practiceLevel);
		Host.RegisterScene(2, "VenueLoader", BuildLoader);
		// Registers build indices 3 to 7 as Venue3 to Venue7. The copy into index is needed
		// because the lambda would otherwise capture the shared loop variable, and every scene
		// would build with 8.
		for (int i = 3; i < 8; i++)
		{
			int index = i;
			Host.RegisterScene(index, "Venue" + index, () => BuildVenue(index));
		}
		Host.LoadScene("VenueLoader");
		// A tenth of a second lets the loader start and load its venue before Player is returned.
		Host.Run(0.1f);
		return Player;
	}

	static void BuildLoader()
	{
		Scenes.Add<PlatformManager>("__PlatformManager");
		Engine = Scenes.StoreController<ObbevikTest>("Obbevik's Top level");
		PlayerControl pc = Player = Scenes.Add<PlayerControl>("PlayerControl");
		// Fills every public GameObject field whose name starts with an underscore. This must run
		// before the HUD arrays below, which read those fields and would otherwise hold nulls.
		foreach (System.Reflection.FieldInfo f in typeof(PlayerControl).GetFields().Where(f => f.FieldType == typeof(GameObject) && f.Name.StartsWith("_")))
		{
			f.SetValue(pc, new GameObject(f.Name));
		}
		pc.AISpeedButton = new[] { new GameObject("AISpeed1"), new GameObject("AISpeed2"), new GameObject("AISpeed3") };
		pc.HUDelements = new[] { pc._powerbar, pc._scoreBar, pc._pauseButton };
		pc.ReplayHUDElements = new[] { pc._replayButton, pc._replayControls };
		pc.PlayModeHUDElements = new[] { pc._shootButton, pc._spinButton };
		pc.videoTrack = UICollider("VideoTrack", 512f, 50f, 400f, 40f).AddComponent<UISlider>();
		pc.messageBarWidget = Scenes.Add<UIWidget>("MessageBar");
		pc.messageBarTweenPosition = pc.messageBarWidget.gameObject.AddComponent<TweenPosition>();
		pc.messageBarTweenPosition.enabled = false;
		pc.messageBarSprite = Scenes.Add<UISprite>("MessageBarSprite");
		pc.messageBarSprite.height = 40;
		pc.messageBarLabel = Scenes.Add<UILabel>("MessageBarLabel");
		pc.pauseMenu = new GameObject("PauseMenu");
		pc.pauseMenu.SetActive(false);
		pc.powerBar = Scenes.Add<UISlider>("PowerBar");
		pc.UICamera = Scenes.Add<Camera>("UICamera");
		pc.UICamera.orthographic = true;
		// An orthographic size of 384 is half the view height, so on a 768-high screen one unit is
		// one pixel and UIPoint's offsets line up with the colliders. The camera sits at z -10, in
		// front of them.
		pc.UICamera.orthographicSize = 384f;
		pc.UICamera.transform.position = new Vector3(0f, 0f, -10f);
		pc.UILayer = 1 << UILayer;
		pc.shotCameraRoot = new GameObject("ShotCameraRoot").transform;
		pc.shotCameraElevation = new GameObject("Elevation").transform;
		pc.shotCameraElevation.parent = pc.shotCameraRoot;
		pc.shotCameraTilt = new GameObject("Tilt").transform;
		pc.shotCameraTilt.parent = pc.shotCameraRoot;
		pc.shotCamera = new GameObject("ShotCamera").transform;
		pc.shotCamera.parent = pc.shotCameraElevation;
		pc.ghostBallLookatCamera = new GameObject("GhostBallLookat").transform;
		pc.ghostBallLookatCamera.parent = pc.shotCameraRoot;
		pc.cueBall = new GameObject("CueBall").transform;
		pc.ghostBall = new GameObject("ghostball").transform;
		// Aim-line tests expect the drawn line to end at this point.
		pc.ghostBall.position = new Vector3(1f, 0f, 0f);
		pc._playerTouchZone = Scenes.Add<UISprite>("TouchZone");
		// Touch tests expect drags at y 60 and y 740 to fall outside the zone these anchors set,
		// and a drag at y 700 to fall inside it.
		pc._playerTouchZone.bottomAnchor.absolute = 100;
		pc._playerTouchZone.topAnchor.absolute = -60;
		pc.cameraLabel = Scenes.Add<UILabel>("CameraLabel");
		pc.engineDLL = Engine;
		pc.ballProperties = new List<BallProperties>();
		pc.ballSprites = new List<BallSprite>();
		pc.rotateSpeed = 0.5f;
		pc.rotateSmoothing = 5f;
		// Sits where a touch test presses at (100, 700), which is expected not to turn the camera.
		UICollider("MenuButton", 100f, 700f, 100f, 100f);
	}

	static void BuildVenue(int index)
	{
		new GameObject("Venue scene " + index);
		Cameras = Scenes.Add<CameraManager>("CameraManager");
		Cameras.orbitCamera = Scenes.Add<Camera>("OrbitCamera");
		// Nine cameras, indices 0 to 8. The tests expect switching to index 9 to keep the current
		// camera.
		Cameras.gameCamera = new Camera[9];
		for (int i = 0; i < 9; i++)
		{
			Cameras.gameCamera[i] = Scenes.Add<Camera>("GameCamera" + i);
			Cameras.gameCamera[i].gameObject.AddComponent<DrawLine>();
		}
		Data = Scenes.Add<VenueData>("VENUE");
		Data.flareCamera = Scenes.Add<Camera>("FlareCamera");
		Data.unityFlares = new GameObject("UnityFlares");
		Data.proFlareBatch = Scenes.Add<ProFlareBatch>("ProFlares");
		Data.flares = new GameObject("Flares");
		Data.audience = new GameObject("Audience");
		Data.venue = new GameObject("Venue");
		Data.table = new GameObject("Table");
		Audience = Scenes.Add<AudienceManager>("AudienceManager");
		Audience.audience = Data.audience;
		// Four member tweens and ten clap tweens, all children of the audience. The claps start
		// disabled so tests can count how many a clap enables.
		Audience.memberTweens = Enumerable.Range(0, 4).Select(i => Scenes.Add<TweenScale>("Member" + i, Data.audience.transform)).ToArray();
		Audience.clapTweens = Enumerable.Range(0, 10).Select(i => Scenes.Add<TweenScale>("Clap" + i, Data.audience.transform)).ToArray();
		foreach (UITweener clap in Audience.clapTweens) clap.enabled = false;
		Data.audienceManager = Audience.gameObject;
		// Starts with the Diffuse shader so the tests can see the venue replace it.
		new GameObject("Pockets").AddComponent<MeshRenderer>().material = new Material(Shader.Find("Diffuse"));
		for (int i = 0; i < 3; i++)
		{
			// Three balls tagged "ball", each with a sprite child; the tests expect PlayerControl
			// to find all three.
			GameObject ball = new GameObject("Ball" + i) { tag = "ball" };
			ball.AddComponent<MeshRenderer>();
			ball.AddComponent<BallProperties>().ballSprite = Scenes.Add<BallSprite>("Sprite", ball.transform);
		}
	}
}
