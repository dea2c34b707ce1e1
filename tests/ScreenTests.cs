/*
 * Drives the trophy room, the account screens and the in-game web browser through simulated
 * frames, touches and web messages, then checks the state each screen leaves behind. Host supplies
 * the frame loop and input, and Scenes adds the components each screen needs. Each test starts
 * with Host.Reset or Scenes.Boot. Scene setup runs inside Host.Build before the first Host.Frame,
 * and sign-in work that finishes later is awaited with Scenes.RunUntil.
 */
using System.Collections.Generic;
using Parse;
using UnityEngine;
using Xunit;

public class ScreenTests
{
	/// <summary>
	/// Builds a trophy whose prefab sits on layer 9, the layer the test's room.UILayer mask (1
	/// &lt;&lt; 9) selects, with a 2-unit box collider so touches have something to hit. Its cameo
	/// starts hidden and its placeholder visible.
	/// </summary>
	static TrophyRoom.UserTrophy Trophy(string title, float x)
	{
		GameObject prefab = new GameObject(title) { layer = 9 };
		prefab.transform.position = new Vector3(x, 0f, 10f);
		prefab.AddComponent<BoxCollider>().size = new Vector3(2f, 2f, 2f);
		prefab.AddComponent<MeshRenderer>();
		TrophyRoom.UserTrophy trophy = new TrophyRoom.UserTrophy { title = title, description = title + "!", prefab = prefab };
		trophy.cameo = new GameObject(title + " cameo");
		trophy.cameo.SetActive(false);
		trophy.placeholder = new GameObject(title + " placeholder");
		return trophy;
	}

	/// <summary>
	/// Each input state is followed by a frame, so the press and the release are seen in separate
	/// updates.
	/// </summary>
	static void Tap(float x, float y)
	{
		Host.Press(x, y);
		Host.Frame();
		Host.Release();
		Host.Frame();
	}

	/// <summary>
	/// Like Tap, but with a horizontal move of dx pixels between the press and the release, each
	/// step getting its own frame.
	/// </summary>
	static void Drag(float x, float y, float dx)
	{
		Host.Press(x, y);
		Host.Frame();
		Host.Move(x + dx, y);
		Host.Frame();
		Host.Release();
		Host.Frame();
	}

	[Fact]
	public void TheTrophyRoomSpinsOnADragAndShowsATappedTrophy()
	{
		Host.Reset();
		TrophyRoom room = null;
		Host.Build(() =>
		{
			room = Scenes.Add<TrophyRoom>("TrophyRoom");
			room.trophyCamera = Scenes.Add<Camera>("TrophyCamera");
			room.cameraRotRoot = new GameObject("RotRoot").transform;
			room.cameraRootSpin = room.cameraRotRoot.gameObject.AddComponent<spin>();
			room.cameraPosRoot = new GameObject("PosRoot").transform;
			room.tweenPos = room.cameraPosRoot.gameObject.AddComponent<TweenPosition>();
			room.tweenPos.enabled = false;
			// Matches the layer 9 that Trophy puts every prefab on.
			room.UILayer = 1 << 9;
			room.placeholderCameo = new GameObject("Placeholder cameo");
			room.placeholderCameo.SetActive(false);
			room.title = Scenes.Add<UILabel>("Title");
			room.description = Scenes.Add<UILabel>("Description");
			room.dragSpeed = 10f;
			// Potter sits at x 0 and Hero at x 5, both at z 10 in front of the camera.
			room.trophies = new List<TrophyRoom.UserTrophy> { Trophy("Potter", 0f), Trophy("Hero", 5f) };
		});
		Host.Frame();
		// Trophy 1 is earned with its own title and description, which the later tap expects to
		// see instead of the prefab's name. Trophy 0 is marked not earned.
		room.TrophyEarned(1, true, "Century", "Score a 100+ break");
		room.TrophyEarned(0, false);
		Assert.True(room.trophies[1].prefab.GetComponent<MeshRenderer>().enabled);
		Assert.False(room.trophies[1].placeholder.activeSelf);

		room.EnterRoom();
		Host.Frame();
		Assert.True(room.cameraMoving);
		room.ToggleInputs();
		Assert.Equal(2, room.cameraMode);

		// Expected to select the earned trophy: the label shows its earned title and its cameo is
		// shown.
		Tap(845f, 384f);
		Assert.Equal("Century", room.title.text);
		Assert.True(room.trophies[1].cameo.activeSelf);

		// Tapping the unearned trophy shows its prefab description and hides the previous cameo.
		// It also shows the shared placeholder cameo.
		Tap(512f, 384f);
		Assert.Equal("Potter!", room.description.text);
		Assert.False(room.trophies[1].cameo.activeSelf);
		Assert.True(room.placeholderCameo.activeSelf);

		// The spin rate is expected to be the drag's negated pixel delta: -30 gives 30 here and 30
		// gives -30 below. The title stays on the last tapped trophy.
		Drag(875f, 384f, -30f);
		Assert.Equal("Potter", room.title.text);
		Assert.Equal(30f, room.cameraRootSpin.rate);

		Drag(100f, 100f, 30f);
		Assert.Equal(-30f, room.cameraRootSpin.rate);
		Assert.NotEqual(0f, room.cameraRotRoot.eulerAngles.y);

		room.LeaveRoom();
		Assert.Equal(3, room.cameraMode);
		Assert.False(room.placeholderCameo.activeSelf);
		Assert.False(room.cameraRootSpin.enabled);
	}

	static UserLogin Login()
	{
		// _welcomeMessage is made before the loop, so it stays active and the null check skips it.
		// Every public UILabel field then gets a fresh label, and every other still-empty
		// GameObject field gets an inactive screen.
		UserLogin login = Scenes.Add<UserLogin>("Account");
		login._welcomeMessage = new GameObject("Welcome");
		foreach (System.Reflection.FieldInfo f in typeof(UserLogin).GetFields())
		{
			if (f.FieldType == typeof(UILabel)) f.SetValue(login, Scenes.Add<UILabel>(f.Name));
			else if (f.FieldType == typeof(GameObject) && f.GetValue(login) == null)
			{
				GameObject screen = new GameObject(f.Name);
				screen.SetActive(false);
				f.SetValue(login, screen);
			}
		}
		return login;
	}

	[Fact]
	public void AnAccountIsSignedUpLoggedIntoAndOut()
	{
		Host.Reset();
		UserLogin login = Login();
		login.PushSignUp();
		Assert.False(login._welcomeMessage.activeSelf);
		Assert.True(login._signUp.activeSelf);

		login.userEmailLabel.text = "ann@example.com";
		login.userPasswordLabel.text = "secret";
		login.PushSignUpVerify();
		Assert.Equal("ann@example.com", login.signUpVerifyEmailLabel.text);
		login.CreateAccount();
		// Account creation completes over later frames, so frames run until the completion screen
		// turns on.
		Scenes.RunUntil(() => login._signUpComplete.activeSelf);
		Assert.Equal("ann@example.com", login.signUpCompleteLabel.text);

		login.PopSignUpComplete();
		Scenes.RunUntil(() => login._signedIn.activeSelf);
		Assert.Equal("ann@example.com", login.signedInLabel.text);
		Assert.True(ParseUser.CurrentUser.IsAuthenticated);

		// Logging out clears the current user, and popping the signed-in screen then hides it.
		login.LogOut();
		login.PopSignedIn();
		Assert.Null(ParseUser.CurrentUser);
		Assert.False(login._signedIn.activeSelf);
	}

	[Fact]
	public void ATakenNameAndAWrongPasswordShowTheirErrorScreens()
	{
		Host.Reset();
		// Registers the address first so the sign-up below finds it taken. It uses the password
		// "secret" so the later login with "other" fails.
		new ParseUser { Username = "ann@example.com", Password = "secret" }.SignUpAsync();
		UserLogin login = Login();
		login.userEmailLabel.text = "ann@example.com";
		login.userPasswordLabel.text = "other";

		login.PushSignUpVerify();
		login.CreateAccount();
		Scenes.RunUntil(() => login._signUpEmailTaken.activeSelf);
		login.PopSignUpEmailTaken();
		Assert.True(login._signUp.activeSelf);

		// The same details are then tried as a login. The test expects the error screen rather
		// than the signed-in one, and both error screens lead back to sign-up.
		login.LogIn();
		Scenes.RunUntil(() => login._signInError.activeSelf);
		Assert.False(login._signedIn.activeSelf);
		login.PopSignInError();
		Assert.True(login._signUp.activeSelf);
	}

	[Fact]
	public void TheSignedInNameIsRestoredAtStart()
	{
		Host.Reset();
		// A user signed up before Host.Restart is expected to be shown by name once a new account
		// screen has run for a quarter second.
		new ParseUser { Username = "bob", Password = "pw" }.SignUpAsync();
		Host.Restart();
		UserLogin login = null;
		Host.Build(() => login = Login());

		Host.Run(0.25f);

		Assert.Equal("bob", login.userName);
	}

	[Fact]
	public void TheWebBrowserOpensNavigatesAndClosesBackToTheMusic()
	{
		GlobalBase GB = Scenes.Boot();
		// Music at 80 is expected to come back as volume 0.8, that is 80 / 100, on the last sound
		// played once the browser closes.
		GB.Options_Music = 80;
		WebBrowser browser = null;
		Host.Build(() =>
		{
			Scenes.StoreController<FrontEndControl>("Front End Controller");
			browser = Scenes.Add<WebBrowser>("Browser");
		});
		Host.Frame();

		browser.ToggleWebView("http://localhost/news");
		Host.Frame();
		UniWebView view = browser.GetComponent<UniWebView>();
		Assert.True(view.shown);
		Assert.True(view.toolBarShown);
		Assert.Equal(new[] { "http://localhost/news" }, view.history);

		// Loading a second address gives the view two pages, so GoBack and GoForth can move
		// between them.
		view.url = "http://localhost/scores";
		view.Load();
		browser.GoBack();
		Assert.Equal("http://localhost/news", view.url);
		browser.GoForth();
		Assert.Equal("http://localhost/scores", view.url);

		// A close message from the page hides the view at once, and the component is gone after
		// the next frame.
		Host.WebMessage(view, "uniwebview://close?from=page");
		Assert.False(view.shown);
		Assert.Equal(0.8f, Host.Played[Host.Played.Count - 1].volume);
		Host.Frame();
		Assert.Null(browser.GetComponent<UniWebView>());

		browser.ToggleWebView("http://localhost/news");
		Host.Frame();
		// A close from the view itself returns false, yet the component is still gone after the
		// next frame.
		Assert.False(Host.WebClose(browser.GetComponent<UniWebView>()));
		Host.Frame();
		Assert.Null(browser.GetComponent<UniWebView>());

		// Toggling the same address twice opens the view and then closes it.
		browser.ToggleWebView("http://localhost/news");
		Host.Frame();
		browser.ToggleWebView("http://localhost/news");
		Host.Frame();
		Assert.Null(browser.GetComponent<UniWebView>());
	}
}
