/*
 * Exercises the front-end scripts on small object trees that each test builds by hand, with
 * Scenes.Add and Scenes.Popup, over a booted GlobalBase. Tests wrap construction in Host.Build so
 * every Awake runs only after the test has filled in the inspector fields. They then drive the
 * scripts with Host.Frame, Host.Run and Host.Type, and read the results from labels, colliders,
 * PlayerPrefs, Host.Drawn and Application.loadedLevel.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FrontEndTests
{
	/// <summary>
	/// Builds an opponent row as the scene would lay it out, with eight stars. The stars start at
	/// alpha 0 so that counting stars at alpha 1 shows how many Initialise lit. The input's
	/// onChange calls UpdatePlayerName, so Host.Type reaches the rename code.
	/// </summary>
	static EditableOpponentItem OpponentItem()
	{
		EditableOpponentItem item = Scenes.Add<UISprite>("Opponent").gameObject.AddComponent<EditableOpponentItem>();
		item.input = Scenes.Add<UIInput>("Input", item.transform);
		item.input.onChange.Add(new EventDelegate(item.UpdatePlayerName));
		item.playerName = Scenes.Add<UILabel>("Name", item.transform);
		item.playerBadgeLabel = Scenes.Add<UILabel>("Badge", item.transform);
		item.playerBadgeSprite = Scenes.Add<UISprite>("BadgeSprite", item.transform);
		item.playerBadge147Label = Scenes.Add<UILabel>("Badge147", item.transform);
		item.playerBadgeSprite147 = Scenes.Add<UISprite>("BadgeSprite147", item.transform);
		item.starRating = Enumerable.Range(0, 8).Select(i => Scenes.Add<UISprite>("Star" + i, item.transform)).ToArray();
		foreach (UISprite star in item.starRating) star.alpha = 0f;
		return item;
	}

	[Fact]
	public void AnOpponentItemShowsBadgeStarsAndColourAndSavesARename()
	{
		GlobalBase GB = Scenes.Boot();
		EditableOpponentItem item = OpponentItem();

		// The last argument is the opponent's index: the rename below must land in
		// OpponentNames[20] and Opponent_Name20, and leave entry 0 untouched.
		item.Initialise("Seth Holloway", 91, 20);

		Assert.Equal("91", item.playerBadgeLabel.text);
		Assert.False(item.playerBadgeSprite147.enabled);
		Assert.Equal(6, item.starRating.Count(star => star.alpha == 1f));
		// The expected colour goes through the same /255 conversion from Color32 as the script's
		// colour presumably does, so exact float comparison can hold.
		Assert.Equal((Color)new Color32(16, 88, 87, 255), item.thisItemSprite.color);

		// Host.Type sets the value and fires onChange with UIInput.current pointing at this input,
		// as a keystroke would.
		Host.Type(item.input, "Zed");
		Assert.Equal("Zed", item.playerName.text);
		Assert.Equal("Zed", GB.OpponentNames[20]);
		Assert.Equal("Zed", PlayerPrefs.GetString("Opponent_Name20"));
		Assert.Equal("Owen Fairley", GB.OpponentNames[0]);
	}

	[Fact]
	public void AMaximumBreakShowsThe147BadgeAndTheFirstColour()
	{
		Scenes.Boot();
		EditableOpponentItem item = OpponentItem();

		item.Initialise("Ray Fennick", 147, 3);

		Assert.True(item.playerBadge147Label.enabled);
		Assert.False(item.playerBadgeLabel.enabled);
		Assert.Equal("147", item.playerBadge147Label.text);
		Assert.Equal(2, item.starRating.Count(star => star.alpha == 1f));
		Assert.Equal((Color)new Color32(24, 107, 155, 255), item.thisItemSprite.color);
	}

	[Fact]
	public void ALeaderboardRowShowsPositionNameAndScore()
	{
		LeaderboardEntry row = Scenes.Add<LeaderboardEntry>("Row");
		row.playerPosition = Scenes.Add<UILabel>("Position");
		row.playerName = Scenes.Add<UILabel>("Name");
		row.playerScore = Scenes.Add<UILabel>("Score");

		row.Setup(3, "Me", 12500);

		Assert.Equal(new[] { "3", "Me", "12500" }, new[] { row.playerPosition.text, row.playerName.text, row.playerScore.text });
	}

	[Fact]
	public void TheGraphDrawsVisibleSeriesAsBars()
	{
		Scenes.Boot();
		GLGraph graph = null;
		GraphData shown = null, hidden = null;
		// Inside Build, Awake is held back until the lambda ends, so GLGraph wakes with its
		// container and uiRoot already assigned.
		Host.Build(() =>
		{
			Scenes.Add<FrontEndControl>("Front End Controller");
			graph = Scenes.Add<Camera>("GraphCamera").gameObject.AddComponent<GLGraph>();
			graph.uiRoot = new GameObject("UI Root").transform;
			graph.graphContainer = Scenes.Add<UIWidget>("Container");
			graph.graphContainer.width = 200;
			graph.graphContainer.height = 100;
			graph.graphContainer.transform.position = new Vector3(100f, 0f, 0f);
			shown = Scenes.Add<GraphData>("Shots");
			hidden = Scenes.Add<GraphData>("Pots");
		});
		shown.Set("Shots", new Color(1f, 0f, 0f), new[] { new Vector3(0f, 0.5f, 0f), new Vector3(0.5f, 1f, 0f) }, true);
		hidden.Set("Pots", new Color(0f, 0f, 1f), new[] { new Vector3(0f, 1f, 0f) });
		graph.SetData(new System.Collections.Generic.List<GraphData> { shown, hidden });
		// One frame runs Start and Update, then OnPostRender on the enabled camera's scripts; that
		// is where GLGraph issues its GL calls, which land in Host.Drawn.
		Host.Frame();

		// Single proves only the series passed with true was drawn. The bar height of 50 is the
		// point's y of 0.5 times the container height of 100.
		Host.Shape bars = Host.Drawn.Single();
		Assert.Equal(GL.QUADS, bars.mode);
		Assert.Equal(new[] { new Vector3(0f, 50f, 0f), new Vector3(96f, 50f, 0f), new Vector3(96f, 0f, 0f), Vector3.zero }, bars.vertices.Take(4));
		Assert.Equal(0.5f, bars.colors[0].a);

		graph.ShowData(1);
		graph.HideData(0);
		// Drawn keeps every shape since the last Restart, so clearing it lets Single see only the
		// next frame's drawing.
		Host.Drawn.Clear();
		Host.Frame();
		// After the swap, the one shape drawn is the blue Pots series, whose red channel is 0.
		Assert.Equal(0f, Host.Drawn.Single().colors[0].r);
	}

	[Fact]
	public void InfoAndICloudPopupsHoldTheTransitionUntilClosed()
	{
		GlobalBase GB = Scenes.Boot();
		InfoPopup info = null;
		iCloudPopup cloud = null;
		Host.Build(() =>
		{
			info = Scenes.Popup<InfoPopup>("Info");
			cloud = Scenes.Popup<iCloudPopup>("iCloud");
		});

		info.InitPopup();
		// 0.5 s is 30 frames: the popup has slid to the centre and still holds the transition.
		Host.Run(0.5f);
		Assert.True(GB.inTransition);
		Assert.Equal(Vector3.zero, info.popupPanel.transform.localPosition);
		info.ClosePopup();
		// 36 more frames let the close finish: the panel is back at y -800, deactivated, and the
		// transition flag is released.
		Host.Run(0.6f);
		Assert.False(GB.inTransition);
		Assert.False(info.gameObject.activeSelf);
		Assert.Equal(new Vector3(0f, -800f, 0f), info.popupPanel.transform.localPosition);

		cloud.InitPopup();
		// The iCloud popup sets the transition flag at once, before any frame has run.
		Assert.True(GB.inTransition);
		cloud.ClosePopup();
		Host.Run(0.6f);
		Assert.False(GB.inTransition);
		Assert.False(cloud.gameObject.activeSelf);
	}

	[Fact]
	public void TheResetPopupTakesTheTouchesWhileOpen()
	{
		Scenes.Boot();
		ResetPopup popup = null;
		Host.Build(() =>
		{
			popup = Scenes.Popup<ResetPopup>("Reset");
			popup.toggleColliders = Scenes.Add<ToggleColliders>("PopupButtons", popup.transform);
			popup.toggleColliders.gameObject.AddComponent<BoxCollider>().enabled = false;
			popup.CommonObjectsToDisable = new[] { Scenes.Add<ToggleColliders>("Menu") };
			popup.CommonObjectsToDisable[0].gameObject.AddComponent<BoxCollider>();
		});

		popup.InitPopup();
		// Opening gives the popup's own buttons their collider and takes the menu's away, so
		// touches reach only the popup.
		Assert.True(popup.toggleColliders.collider.enabled);
		Assert.False(popup.CommonObjectsToDisable[0].collider.enabled);

		popup.ClosePopup();
		// The popup's buttons are disabled at once, but the menu's collider comes back only after
		// the close has run and the popup is inactive.
		Assert.False(popup.toggleColliders.collider.enabled);
		Host.Run(0.6f);
		Assert.False(popup.gameObject.activeSelf);
		Assert.True(popup.CommonObjectsToDisable[0].collider.enabled);
	}

	[Fact]
	public void TheTrophyButtonPulsesAndStopsFromItsInspectorFlags()
	{
		TrophyButton button = null;
		// Reset without Boot: the trophy button needs no GlobalBase.
		Host.Reset();
		Host.Build(() =>
		{
			button = Scenes.Add<TrophyButton>("Trophies");
			button.ping = new GameObject("Ping");
			button.ping.SetActive(false);
			button.pingAlpha = button.ping.AddComponent<TweenAlpha>();
			button.pingScale = button.ping.AddComponent<TweenScale>();
			button.btnScale = button.gameObject.AddComponent<TweenScale>();
			button.btnScale.enabled = false;
		});

		button.testOn = true;
		// The testOn flag is read in Update during the first frame and cleared there, so one frame
		// both starts the pulse and consumes the flag.
		Host.Frame();
		Assert.True(button.ping.activeSelf);
		Assert.True(button.btnScale.enabled);
		Assert.Equal(UITweener.Style.Loop, button.pingAlpha.style);
		Assert.False(button.testOn);

		button.testOff = true;
		Host.Frame();
		Assert.False(button.ping.activeSelf);
		Assert.Equal(UITweener.Style.Once, button.btnScale.style);
	}

	[Fact]
	public void SceneLoadSavesTheClampedLevelThenLoadsTheVenueLoader()
	{
		GlobalBase GB = Scenes.Boot();
		// Registering a scene with no build means loading it only changes loadedLevel and
		// loadedLevelName.
		Host.RegisterScene(2, "VenueLoader", null);
		SceneLoad loader = null;
		Host.Build(() =>
		{
			UILabel label = Scenes.Add<UILabel>("Panel", new GameObject("UI Root").transform);
			loader = label.gameObject.AddComponent<SceneLoad>();
		});
		// One frame lets SceneLoad run Start before LoadLevel is called.
		Host.Frame();

		GB.IsLeagueMatch = true;
		loader.LoadLevel(20);
		// Level 20 is saved as 15, so a league level is capped there; below, -4 is saved as 0 for
		// practice.
		Assert.Equal(15, PlayerPrefs.GetInt("CurrentLeagueLevel"));
		Host.Run(1.2f);
		// After 72 frames the intermediate level 1 is loaded; 12 more frames reach VenueLoader.
		Assert.Equal(1, Application.loadedLevel);
		Host.Run(0.2f);
		Assert.Equal("VenueLoader", Application.loadedLevelName);

		GB.IsLeagueMatch = false;
		Host.Build(() => loader = Scenes.Add<SceneLoad>("SceneLoad"));
		Host.Frame();
		loader.LoadLevel(-4);
		Assert.Equal(0, PlayerPrefs.GetInt("CurrentPracticeLevel"));
		loader.LoadMainMenu();
		Host.Run(1.4f);
		Assert.Equal("FrontEndLoader", Application.loadedLevelName);
	}

	[Fact]
	public void SmallFrontEndPartsDoTheirOneJob()
	{
		GlobalBase GB = Scenes.Boot();
		// A 768×1024 portrait screen is what the platform manager must read as a tablet at
		// resolution 1.
		Host.SetScreen(768, 1024);
		PlayerNameChange nameChange = null;
		UIInput input = null;
		UIScrollView scroll = null;
		ResizeCollider resize = null;
		iAdsManager ads = null;
		Host.Build(() =>
		{
			nameChange = Scenes.Add<UILabel>("Welcome").gameObject.AddComponent<PlayerNameChange>();
			input = Scenes.Add<UIInput>("NameInput");
			input.onChange.Add(new EventDelegate(nameChange.NameChanged));
			scroll = Scenes.Add<UIScrollView>("Scroll");
			scroll.gameObject.AddComponent<UIPanel>();
			scroll.gameObject.AddComponent<InitScrollView>();
			resize = Scenes.Add<BoxCollider>("Button").gameObject.AddComponent<ResizeCollider>();
			resize.xPadding = 10;
			resize.w = resize.gameObject.AddComponent<UIWidget>();
			resize.w.pivot = UIWidget.Pivot.TopLeft;
			resize.transform.position = new Vector3(200f, 300f, 0f);
			Scenes.Add<PlatformManager>("__PlatformManager");
			ads = Scenes.Add<iAdsManager>("Ads");
			ads.bannerWidget = Scenes.Add<UIWidget>("Banner");
		});
		// The first frame runs every Start: the scroll view's pivot and single panel refresh, and
		// the banner anchor are all set there.
		Host.Frame();

		Host.Type(input, "Sam");
		Assert.Equal("Welcome, Sam", nameChange.GetComponent<UILabel>().text);
		Assert.Equal(UIWidget.Pivot.Top, scroll.contentPivot);
		Assert.Equal(1, scroll.panel.refreshCount);
		Assert.Equal(-2, ads.bannerWidget.bottomAnchor.absolute);
		Assert.Equal(DeviceType.Tablet, ads.platformManager.deviceType);
		Assert.Equal(1, ads.platformManager.resolution);

		Host.Run(0.5f);
		// After 0.5 s the collider has only been sized once, with a width of 11.
		Assert.Equal(11f, resize.collider.GetComponent<BoxCollider>().size.x);
		// Setting updateThis asks for one more resize, on the next Update, which also clears the
		// flag; the centre (50, -50) lies right of and below the top-left pivot.
		resize.updateThis = true;
		Host.Frame();
		Assert.Equal(new Vector3(110f, 100f, 0f), resize.GetComponent<BoxCollider>().size);
		Assert.Equal(new Vector3(50f, -50f, 0f), resize.GetComponent<BoxCollider>().center);
		Assert.False(resize.updateThis);
	}
}
