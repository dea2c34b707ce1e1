using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The main control script for PAS. This initialises all the major systems of the game.
/// </summary>
public class PlayerControl : MonoBehaviour {
	
	// Public Variables
	
	public bool 								loggingEnabled;
	
	public PlatformManager						platformManager;

	public GameObject 	_powerbar, _scoreBar, _spinButton, _spinControls, _shootButton, _pauseButton, _replayButton, _replayControls,
						_cameraCycleButton, _chalkButton, _AISpeedButton1, _AISpeedButton2, _AISpeedButton3, _ballInHandAcceptBtn,
						_messageConfirmBtn, _messageCancelBtn, _replayModeCancelBtn;
	public UISlider 	videoTrack;
	public UIWidget		messageBarWidget;
	public TweenPosition messageBarTweenPosition;
	public UISprite		messageBarSprite;
	public UILabel		messageBarLabel;
	private float		msgWindowOffset;
	
	public GameObject 					pauseMenu;
	
	public ProFlareBatch				flareManager;

	public			UISlider 			powerBar;
	public GameObject[] 				AISpeedButton;
	public GameObject[]					HUDelements;
	private bool[]						HUDelementsPreviousState;
	public GameObject[] 				ReplayHUDElements;
	public GameObject[] 				PlayModeHUDElements;
	public Camera 						UICamera;
	public LayerMask 					UILayer;

	private bool 						handlingUI = false;
	public bool 						touchingVideoTrack;
	
	public Transform 					shotCameraRoot;
	public Transform 					shotCameraElevation;
	public Transform 					shotCamera;
	public Transform 					shotCameraTilt;
	public string 						cueBallName = "CueBall";
	public Transform 					cueBall;
	public string 						ghostBallName = "ghostball";
	public Transform 					ghostBall;
	
	public float 						lookAtSmoothSpeed = 0.5f;
	public float 						verticalTarget;
	public float 						verticalAmount;
	
	public float 						maxY = 10;
	public float 						minY;
	public float 						maxZ = 10;

	public float 						minZ;
	public float						minDollyZ = -2.348549f;
	public float 						maxDollyZ = 3.15f;

	public Vector3 						dir;
	public Vector3 						lookAtPos;
	public float 						targetRot;
	public float 						rot;
	
	public float 						rotateSpeed;
	public float 						rotateSmoothing;
	
	private int 						screenHeight;

	public GameObject 					lookAtGizmo;
	public bool							lookAtGizmoVisible;
	
	public UISprite						_playerTouchZone;
	public Rect 						playerTouchZone;
	
	private float 						distance = 1.0f;
	public float 						minDistance = 1.0f;
	public float 						maxDistance = 4.0f;
	public float 						verticalSpeed = 1.5f;
	public float						verticalSmoothing = 5.0f;

	private bool 						AA = true;
	private float 						dollyDistance = -2.5f;
	
	public GameObject 					audience;
	public GameObject 					flares;
	private int							AISpeedButtonNumber;
	public bool 						HUDisHidden = false;
	private bool						PlayModeHUD = false;
	
	private int 						touches;
	
	public bool 						aimEnabled = false;
	
	public Camera 						orbitCamera;

	public List<Camera> 				gameCamera = new List<Camera>();
	public int 							currentCamera = 0;
	public int 							userSetCurrentCamera = 0;
	public UILabel 						cameraLabel;
	
	bool 								paused = false;

	public ObbevikTest 					engineDLL;
	
	public bool 						levelLoaded = false;
	public bool 						initialised = false;
	
	private VenueData					venueData;
	private GameObject					venue;
	private GameObject					table;
	public GUIText 						debugText;
	GlobalBase							GB;
	
	public List<BallProperties>			ballProperties;
	public List<BallSprite>				ballSprites;
	
	public GameObject					net;

	public UILabel 						debug_camera_type;
	
	private Vector3 					mouseLastPos;
	private Vector3 mouseDelta;
	
	public bool							enableCurveTracking;
	public Transform					ghostBallLookatCamera;
	public Vector3 						ShotCameraForwardVector;
	public Vector3						AngleDifference;
	public float 						EnglishTargetAngle;
	public float						EnglishRotation;


	void Log( object e ) {
		if(loggingEnabled)
			Debug.Log(e);
	}

	// Call up any necessary stuffs for the game to work. Including spawning the venue, testing the Resolution, setting up the Global Base script and Setting all the Game's cameras
	IEnumerator Start() {
		
		Log("PlayerControl Initialising...");
		
		GB 				= GameObject.Find("GlobalBase").GetComponent<GlobalBase>();
		GB.inTransition 	= false;
				
		// Load Sub Scene

		int levelToLoad;
		
		if(GB.IsLeagueMatch) {
			levelToLoad = PlayerPrefs.GetInt("CurrentLeagueLevel");
			Log("**** Got League Level of " + levelToLoad + " from PlayerPrefs.");
		}
		else {
			levelToLoad = PlayerPrefs.GetInt("CurrentPracticeLevel");
			Log("**** Got Practice Level of " + levelToLoad + " from PlayerPrefs.");
		}
		
		// The stored level index is folded into 0..4 and shifted past the first three scenes, so
		// any value maps to a venue scene: 7 gives 7 % 5 + 3 = 5, and -1 gives -1 + 3 = 2 because
		// C# remainder keeps the sign.
		levelToLoad = (levelToLoad % 5) + 3;
		
		
		// Additive load keeps this scene alive; everything after the yield relies on the venue's
		// CameraManager, VENUE object and Pockets existing.
		AsyncOperation load = Application.LoadLevelAdditiveAsync(levelToLoad);
		yield return load;		

		Debug.Log("Loaded Venue Scene Data");
		// One more frame lets the venue objects finish their own Start before they are looked up.
		yield return new WaitForEndOfFrame();

		CameraManager camManager = FindObjectOfType<CameraManager>();
		orbitCamera = camManager.orbitCamera;
		gameCamera.AddRange(camManager.gameCamera);

		platformManager = GameObject.Find("__PlatformManager").GetComponent<PlatformManager>();
		
		// If the device isn't a smartphone then realign the Plan Camera to fit the wider screen aspect ratio.
		if (platformManager.deviceType == DeviceType.Phone)
			gameCamera[2].orthographicSize = 7.22f;
		else
			gameCamera[2].orthographicSize = 6.53f;

		if (GB.IAPGained[0]) 
		{
			gameCamera[5].transform.position = new Vector3 (-40.3932f, 18.45025f, 0f);
			gameCamera[5].transform.eulerAngles = new Vector3 (25.34593f, 90, 0);
			gameCamera[5].fieldOfView = 12.40f;
		} 
		else 
		{
			gameCamera[5].transform.position = new Vector3 (-41.38836f, 15.25538f, 0f);
			gameCamera[5].transform.eulerAngles = new Vector3 (20.23316f, 90, 0);
			gameCamera[5].fieldOfView = 12.40f;
		}
		
		venueData 			= GameObject.Find("VENUE").GetComponent<VenueData>();
		venue 				= venueData.venue;
		table 				= venueData.table;

		flareManager		=  venueData.proFlareBatch;
		flares 				= venueData.flares;
		
		flareManager.SwitchCamera(orbitCamera);
		
		Debug.Log("VenueData: " + venueData.audience);
		audience 			= venueData.audience;
		
		levelLoaded 		= true;
		
		// Sized here because ToggleHUD indexes it in step with HUDelements; it must match that
		// array's length.
		HUDelementsPreviousState = new bool[HUDelements.Length];
		
		powerBar.value		= 0.5f; // For now to get things moving.
		
		yield return new WaitForEndOfFrame();
		// Update does nothing until this is set, so the setup below still runs before any input or
		// camera work.
		initialised 		= true;
	
		screenHeight 		= Screen.height;
		// Create a little sphere for rotating around.
		Color32 col = new Color32();

		lookAtGizmo = GameObject.CreatePrimitive(PrimitiveType.Sphere);
		lookAtGizmo.transform.localScale *= 0.05f;
		lookAtGizmo.renderer.material.color = col;

		if(!lookAtGizmoVisible)
			lookAtGizmo.GetComponent<MeshRenderer>().enabled 		= false;

		cameraLabel.text = "Aim Camera";

		// Add the anchors for the player control aspect for the entire game screen. So buttons and menus etc don't mess with the touches.
		playerTouchZone.x = _playerTouchZone.leftAnchor.absolute;
		playerTouchZone.y = _playerTouchZone.bottomAnchor.absolute;
		// Right and top anchors are read as offsets from the screen's far edges; the zone's width and
		// height run from its left and bottom edges to those far edges.
		playerTouchZone.width = Screen.width + _playerTouchZone.rightAnchor.absolute - playerTouchZone.x;
		playerTouchZone.height = Screen.height + _playerTouchZone.topAnchor.absolute - playerTouchZone.y;
			
		// Set all Cameras except the Orbit Camera to disabled. Then Enable the Intro Camera. This prevents any error where too many cameras are set as enabled.
		foreach(Camera c in gameCamera) 
		{
			// Every game camera is switched off first so that SwitchCamera leaves exactly one
			// enabled.
			c.enabled = false;
		}
			
		// Index 7 is the intro view; it also sets currentCamera, which SetBallSprites reads every
		// frame.
		SetIntroCamera(true);

		// Find all game object tagged as balls and add the ball sprite script to the list of Ball Sprites then put that into the ball property for later use.
		GameObject[] taggedBalls = GameObject.FindGameObjectsWithTag("ball");
		foreach (GameObject ball in taggedBalls) 
		{
			ballProperties.Add(ball.GetComponent<BallProperties>());
			// Both lists are filled in the same order, one entry per tagged ball, so index i
			// refers to the same ball in each.
			ballSprites.Add (ball.GetComponent<BallProperties>().ballSprite);
		}
		
		// Must run after the ball lists are filled, otherwise no ball gets its sprite mode.
		SetBallSpritesMode();
	}
	
	// Swiftly handle the Ball rendering mode for the mobile build. Specifically for 3D, Sprite only and Nvidia 3D mode. Adjust Lighting and other graphical accomplishments too.
	// This also handles the setup of the Audience and Flares, and handles all 3D ball elements.
	public void SetBallSpritesMode() 
	{
		net 				= GameObject.Find("Pockets");
		
		// Values 0 and 1 show sprite balls with flares and crowd animation off; 2 shows 3D balls
		// with both on. Any other value leaves everything as it is.
		switch(GB.Options_Render) 
		{
		case 0:
			for (int balls = 0; balls < ballProperties.Count; balls++) 
			{
				ballProperties[balls].SetSprite(true);
			}
			// Set Rendering to Vertex Lit Mode
			for (int cams = 0; cams < gameCamera.Count; cams++) 
			{
					gameCamera[cams].renderingPath = RenderingPath.VertexLit;
			}
			
			venueData.audienceManager.GetComponent<AudienceManager>().AudienceScriptsDisable();
			
			DisableFlares();
			
			net.renderer.material.shader = Shader.Find("Transparent/Cutout/Diffuse");
			Log(" -- Switching Ball Render Mode to 0 --");
			
			break;
			
		case 1:
			
			// Set Rendering to Forward Mode
			for (int cams = 0; cams < gameCamera.Count; cams++) 
			{
					gameCamera[cams].renderingPath = RenderingPath.Forward;
			}
			
			for (int balls = 0; balls < ballProperties.Count; balls++) 
			{
				ballProperties[balls].SetSprite(true);
			}
			
			venueData.audienceManager.GetComponent<AudienceManager>().AudienceScriptsDisable();
			
			Log(" -- Switching Ball Render Mode to 1 --");
			
			DisableFlares();
			
			net.renderer.material.shader = Shader.Find("Transparent/Cutout/Diffuse");
						
			break;
			
		case 2:
			
			for (int balls = 0; balls < ballProperties.Count; balls++) 
			{
				ballProperties[balls].SetSprite(false);
			}
			
			// Set Rendering to Forward Mode
			for (int cams = 0; cams < gameCamera.Count; cams++) 
			{
					gameCamera[cams].renderingPath = RenderingPath.Forward;
			}
			
			venueData.audienceManager.GetComponent<AudienceManager>().AudienceScriptsEnable();
						
			Log(" -- Switching Ball Render Mode to 2 --");
			
			EnableFlares();
			
			net.renderer.material.shader = Shader.Find("Transparent/Bumped Specular");
			
			break;
		}
	}
	
	private void DisableFlares() {
		if (flares!=null) 
		{
			flares.SetActive(false);
		}
		
		// The batch is enabled just long enough to refresh once, so flares already drawn are
		// cleared before it stops updating.
		flareManager.enabled 	= true;
		flareManager.ForceRefresh();
		flareManager.enabled 	= false;
		
		if (venueData.flareCamera!=null) {
			venueData.flareCamera.enabled 	= false;
		}
	}
	
	private void EnableFlares() {
		if(flares != null){
			flares.SetActive(true);
		}
		
		flareManager.enabled = true;
		
		if (venueData.flareCamera != null) 
		{
			venueData.flareCamera.enabled = true;
		}
		
		// Refresh happens last so it picks up the flare objects and camera just enabled.
		flareManager.ForceRefresh();
	}
	
	private void Update() 
	{
		if (initialised)
		{
			// Runs every frame because the active camera can change at any time and each sprite
			// must face it.
			SetBallSprites();
			
			// Order matters: input sets the targets, the ghost ball position is copied to the
			// gizmo, then the orbit camera eases toward them.
			ReadInputs();
			GetDir ();
			SetTarget(); // Defines the Ghost Ball to Look At Location.
			OrbitCamera();
			
			// Aiming state uses only cameras 0, 2 and 8; other states can reach 0 to 7, so the
			// same index gets a different label.
			if(GB.GameState == 0 && GB.ReplayState == 0) {
				if(currentCamera == 0 && cameraLabel.text != "Aim Camera")
					cameraLabel.text = "Aim Camera";
				if(currentCamera == 2 && cameraLabel.text != "Top Down Cam")
					cameraLabel.text = "Top Down Cam";
				if(currentCamera == 8 && cameraLabel.text != "Follow Cam")
					cameraLabel.text = "Follow Cam";
			}
			else {
				if(currentCamera == 0 && cameraLabel.text != "Free Cue Cam")
					cameraLabel.text = "Free Cue Cam";
				if(currentCamera == 1 && cameraLabel.text != "High Corner Cam")
					cameraLabel.text = "High Corner Cam";
				if(currentCamera == 2 && cameraLabel.text != "Top Down Cam")
					cameraLabel.text = "Top Down Cam";
				if(currentCamera == 3 && cameraLabel.text != "Pocket Cam 1")
					cameraLabel.text = "Pocket Cam 1";
				if(currentCamera == 4 && cameraLabel.text != "Pocket Cam 2")
					cameraLabel.text = "Pocket Cam 2";
				if(currentCamera == 5 && cameraLabel.text != "Table End Cam")
					cameraLabel.text = "Table End Cam";
				if(currentCamera == 6 && cameraLabel.text != "Far Camera")
					cameraLabel.text = "Far Camera";
				if(currentCamera == 7 && cameraLabel.text != "Orbit Cam")
					cameraLabel.text = "Orbit Cam";
			}
			
			
		}
	}
	
	// Set's the ball to always look at the current camera to help with faux 3D.
	private void SetBallSprites() {
		
		for (int ballSpr = 0; ballSpr < ballSprites.Count; ballSpr++) {
			// currentCamera must be a valid index into gameCamera or this throws.
			ballSprites[ballSpr].target = gameCamera[currentCamera];
		}
	}
	
	private void MouseDelta() {
	}
	
	// Handles what is visible on the HUD for the Mobiles.
	public void SetHUD(bool powerbar, bool scorebar,  bool spinbutton, bool spincontrols, bool shootbutton, bool pausebutton, bool replaybutton, bool replaycontrols, bool cameracyclebutton,
					bool chalkbutton, bool aispeed1, bool aispeed2 , bool aispeed3, bool ballinhandbutton, bool messageconfirmbtn, bool messagecancelbtn, bool replaycancelbtn) {
						
		_powerbar.SetActive(powerbar);
		_scoreBar.SetActive(scorebar);
		_spinButton.SetActive(spinbutton);
		_spinControls.SetActive(spincontrols);
		_shootButton.SetActive(shootbutton);
		_pauseButton.SetActive(pausebutton);
		_replayButton.SetActive(replaybutton);
		_replayControls.SetActive(replaycontrols);
		_cameraCycleButton.SetActive(cameracyclebutton);
		_chalkButton.SetActive(chalkbutton);
		_AISpeedButton1.SetActive(aispeed1);
		_AISpeedButton2.SetActive(aispeed2);
		_AISpeedButton3.SetActive(aispeed3);
		_ballInHandAcceptBtn.SetActive(ballinhandbutton);
		_messageConfirmBtn.SetActive(messageconfirmbtn);
		_messageCancelBtn.SetActive(messagecancelbtn);
		_replayModeCancelBtn.SetActive(replaycancelbtn);
	}
	
	public void ToggleHUD() {
		if(!HUDisHidden) {
			for (int x = 0; x < HUDelements.Length; x++) {
				// The prior state is saved so showing the HUD again restores only what was
				// visible, not every element.
				HUDelementsPreviousState[x] = HUDelements[x].activeSelf;
				HUDelements[x].SetActive(false);
			}
			
			HUDisHidden = true;
		}
		else {
			for (int x = 0; x < HUDelements.Length; x++) {
				HUDelements[x].SetActive(HUDelementsPreviousState[x]);
			}
			
			HUDisHidden = false;
		}
	}
	
	public void ToggleReplayHUD() {
		foreach(GameObject go in ReplayHUDElements) {
			go.SetActive(!go.activeSelf);
		}
	}
	
	public void SetReplayHUD(bool state) {
		foreach (GameObject go in ReplayHUDElements) 
		{
			go.SetActive(state);
		}
	}
	
	public void SetInPlayHUD(bool state,int playbackspeed) {
		if (state == false) 
		{
			foreach(GameObject go in PlayModeHUDElements) 
			{
				go.SetActive(false);
			}

			AISpeedButton[0].SetActive(false);
			AISpeedButton[1].SetActive(false);
			AISpeedButton[2].SetActive(false);
			
		} 
		else 
		{
			foreach(GameObject go in PlayModeHUDElements) 
			{
				go.SetActive(true);
			}
		}
	}
	
	public void SetAIHUD(bool state,int playbackspeed) {
		if (state == false) {
			foreach(GameObject go in PlayModeHUDElements) {
				go.SetActive(false);
			}

			AISpeedButton[0].SetActive(false);
			AISpeedButton[1].SetActive(false);
			AISpeedButton[2].SetActive(false);
		} else {
			foreach(GameObject go in PlayModeHUDElements) {
				go.SetActive(true);
			}
			
			// playbackspeed must be 0, 1 or 2.
			AISpeedButton[playbackspeed].SetActive(true);
		}
	}
	
	
	public void CycleAISpeedButtons() {
		AISpeedButton[AISpeedButtonNumber].SetActive(false);
		// Wraps through the three speed buttons so exactly one is shown: 0, 1, 2, 0.
		if (AISpeedButtonNumber == 2) 
		{
			AISpeedButtonNumber = 0;
		}
		else
		{
			AISpeedButtonNumber += 1;
		}
		
		AISpeedButton[AISpeedButtonNumber].SetActive(true);
	}

	// Take in the User Inputs from the mouse.
	private void ReadInputs() 
	{
		// Input is ignored while handling UI until the player has released the mouse buttons.
		if(handlingUI && !Input.GetMouseButton(0) && !Input.GetMouseButton(1)) 
		{
			handlingUI = false;
		}

		if(!handlingUI) 
		{
			if(Input.GetMouseButtonDown(0)) 
			{
				CheckForUI(Input.mousePosition);
				
				// Reset Button Press 
				mouseLastPos = Input.mousePosition;
				
			} 
			
			if(!GB.GamePaused) 
			{
				if(Input.GetMouseButton(0)) 
				{
					mouseDelta = Input.mousePosition - mouseLastPos;
					
					if(CheckForUI(Input.mousePosition)) 
					{
						handlingUI = true;
						return;
					}
					
					if(!playerTouchZone.Contains(Input.mousePosition)) 
					{
						Log("...Touching outside playerTouchZone...");
						return;
					}
					
					// Only the larger axis of the drag counts, so a drag either turns the camera
					// or changes height, never both.
					if(Mathf.Abs(mouseDelta.x) >= Mathf.Abs(mouseDelta.y)) 
					{
						targetRot = mouseDelta.x * rotateSpeed;
							
						// Turn speed grows with how high the finger is: yMod is the height above
						// one eighth of the screen, at least 8. On a 1000 pixel screen at y = 625,
						// yMod = 500 and the turn is scaled by 500 * 3 / 1000 = 1.5.
						float yMod = Input.mousePosition.y - screenHeight / 8;
							
						if (yMod < 8) {
							yMod = 8;
						}
							
						targetRot *= yMod * 3 / screenHeight;
					}
					else 
					{
						verticalTarget -= mouseDelta.y * verticalSpeed;
					}
					
					mouseLastPos = Input.mousePosition;
				}
				else 
				{
					// Rotation target drops to zero on release so the orbit eases to a stop.
					targetRot = 0;
				}
			}
		}
		// Height is kept in 0..1 because it scales the camera height and distance in OrbitCamera.
		verticalTarget = Mathf.Clamp(verticalTarget,0.0f,1.0f);
	}
	
	// Any Position that is touched on the screen must also use a raycast to determine what was touched.
	private bool CheckForUI(Vector2 pos) 
	{
		
		Ray mouseRay = UICamera.ScreenPointToRay(pos);
		touchingVideoTrack = false;
		RaycastHit rayHit;
			
		// Only colliders on UILayer count, so touches on the table are not taken as UI.
		if (Physics.Raycast(mouseRay.origin, mouseRay.direction, out rayHit, Mathf.Infinity, UILayer)) 
		{
			if(rayHit.collider.name == "VideoTrack") 
			{
				touchingVideoTrack = true;
				engineDLL.SetVideoBar();
			}
					
			return true;
		}
		
		return false;
	}
	
	IEnumerator PauseVideoPlayback() 
	{
		yield return new WaitForEndOfFrame();
		touchingVideoTrack = true;
	}
	
	// Determines where the Player is Aiming and where whether its looking north, south, east or west.
	private void GetDir() 
	{
		dir 			= shotCameraRoot.right;
		dir.y 		= 0;
		dir 			= dir.normalized;
		
	}

	// Sets the Ghost Ball as the current object for the camera to Look At.
	private void SetTarget() 
	{
		lookAtGizmo.transform.position = ghostBall.position; 
	}
	
	// Sets the Camera to respective aiming positions to allow both English and Dead cue trickshots.
	public void ResetCamera(float aim) {
		
		verticalTarget 					= 0;
		targetRot 							= 0;
		
		verticalAmount 					= verticalTarget;
		
		EnglishRotation 				= 0;
		
		rot 									= targetRot;
		
		// aim is in radians and becomes degrees turned half a circle, so the camera sits behind
		// the shot: aim 0 gives 180, aim 3.14159 gives about 360.
		shotCameraRoot.eulerAngles 		= new Vector3 (0, (aim/6.28318f)*360f + 180f , 0);
		
		ghostBallLookatCamera.localEulerAngles = new Vector3(0 , 0, 0);
		
		// Difference between rotation of ghostball to camera.
		AngleDifference 				= new Vector3(ghostBall.transform.position.x, 0 , ghostBall.transform.position.z) - new Vector3(shotCameraRoot.position.x , 0 , shotCameraRoot.position.z);
		
		// This is the current facing direction of the camera.
		ShotCameraForwardVector 			= ghostBallLookatCamera.forward;
		
		// Get the current angle difference between the Ghost Ball and Camera to accomplish the setting of english.
		EnglishTargetAngle 				= Vector3.Angle(ShotCameraForwardVector, AngleDifference) - 90;
	}
	
	// This Handles the orbit camera dynamics.
	private void OrbitCamera() 
	{
		
		if(GB.GamePaused) 
		{
			return;
		}
		
		// Keep the center of the orbit cam as the current cue ball position.
		if(!GB.CueUnderTable) 
		{
			// Height is set to zero so the orbit turns on the table plane; while the cue ball is
			// under the table the last centre is kept.
			shotCameraRoot.position 			= new Vector3(cueBall.position.x, 0 , cueBall.position.z);
		}

		verticalAmount 						= Mathf.Lerp (verticalAmount,verticalTarget, Time.deltaTime * verticalSmoothing);
		
		if(GB.ReplayState == 1) 
		{
			lookAtGizmo.transform.position 		= cueBall.position;
			// Replay follows the cue ball closely; aiming drifts slowly to the ghost ball.
			lookAtSmoothSpeed 					= 30;
		}
		else 
		{
			lookAtGizmo.transform.position 		= ghostBall.position;
			lookAtSmoothSpeed 					= 0.5f;
		}

		if(!GB.CueUnderTable) 
		{
			lookAtPos 							= Vector3.Lerp(lookAtPos, lookAtGizmo.transform.position, Time.deltaTime * lookAtSmoothSpeed); 
		}
			
		// verticalAmount 0 places the camera at minY and distance minZ; 1 places it at minY + maxY
		// and minZ + maxZ.
		shotCameraElevation.localPosition 	= new Vector3 (dollyDistance, minY + maxY * verticalAmount, shotCameraElevation.localPosition.z);
		shotCamera.localPosition 			= new Vector3 (shotCamera.localPosition.x, shotCamera.localPosition.y, -(minZ + maxZ * verticalAmount));
		
		shotCameraTilt.localPosition 		= shotCameraElevation.localPosition;
		shotCameraTilt.LookAt(lookAtPos);
		
		// Only the pitch is copied from the tilt helper; yaw stays at 90 so turning comes only
		// from the root.
		shotCameraElevation.localEulerAngles= new Vector3(shotCameraTilt.localEulerAngles.x, 90, 0);
			
		// Difference between rotation of ghostball to camera.
		AngleDifference 					= new Vector3(ghostBall.transform.position.x, 0 , ghostBall.transform.position.z) - new Vector3(shotCameraRoot.position.x , 0, shotCameraRoot.position.z);
		
		// This is the current facing direction of the camera.
		ShotCameraForwardVector				= ghostBallLookatCamera.forward;
		
		// Get the current angle difference between the Ghost Ball and Camera to accomplish the setting of english.
		EnglishTargetAngle 					= Vector3.Angle(ShotCameraForwardVector, AngleDifference) - 90;
		// The spin angle eases at a tenth of the turn speed so the cue offset moves more slowly
		// than the view.
		EnglishRotation 					= Mathf.LerpAngle(EnglishRotation, EnglishTargetAngle, Time.deltaTime * rotateSmoothing/10);
		
		// This handles the actual adjusting of the camera angle for english.
		rot 								= Mathf.Lerp(rot, targetRot, Time.deltaTime * rotateSmoothing);
		shotCameraRoot.Rotate(Vector3.up, rot);
		
		if(GB.ReplayState == 1) 
		{
			// In replay the ghost ball view is not turned for spin.
			return;
		}
		
		// The spin angle is doubled when applied to the ghost ball view.
		ghostBallLookatCamera.localEulerAngles = new Vector3(0, EnglishRotation * 2, 0);
	}

	// Used to determine where the player is looking for aiming purposes.
	public float ShotAngle() 
	{
		return shotCameraRoot.eulerAngles.y;
	}
	
	// All of the HUD toggles for debugs.
	
	// Toggle the Table
	public void ToggleTable() 
	{
		table.SetActive(!table.activeSelf);
	}
	
	// Toggle the Crowd
	public void ToggleAudience() 
	{
		venueData.audienceManager.GetComponent<AudienceManager>().ToggleAudience();
	}
	
	// Toggle the Crowd Tweens
	public void ToggleAudienceScripts() 
	{
		venueData.audienceManager.GetComponent<AudienceManager>().ToggleAudienceScripts();
	}
	
	// Test the clap
	public void Clap() 
	{
		venueData.audienceManager.GetComponent<AudienceManager>().Clap(8);
	}
	
	// Toggle the Venue
	public void ToggleAA() 
	{
		venue.SetActive(!venue.activeSelf);
	}
	
	// Toggle Flares
	public void ToggleFlares() 
	{
		flares.SetActive(!flares.activeSelf);
		flareManager.enabled 						= !flareManager.enabled;
		venueData.flareCamera.enabled 				= !venueData.flareCamera.enabled;
		venueData.unityFlares.SetActive(!venueData.unityFlares.activeSelf);
	}
	
	// Setting the active camera
	public void CycleCameras() 
	{
		orbitCamera.enabled 						= false;
		gameCamera[currentCamera].enabled 			= false;
		gameCamera[currentCamera].gameObject.GetComponent<DrawLine>().enabled = false;
		
		// While aiming, switch between the aim and top down cameras only.
		if (GB.GameState == 0 && GB.ReplayState == 0)
		{
			if (currentCamera == 0)
			{
				currentCamera 						= 2;
			}
			else
			{
				currentCamera						= 0;
			}
			
			userSetCurrentCamera					= currentCamera;
		}
		else
		{
			currentCamera++;
			
			// Outside aiming the cycle runs 0 to 6 and wraps; camera 7 is reached only through
			// SetIntroCamera.
			if(currentCamera >= 7) 
			{
				currentCamera = 0;
			}
		}
		
		// Init the New Camera.
		gameCamera[currentCamera].enabled 			= true;
		gameCamera[currentCamera].gameObject.GetComponent<DrawLine>().enabled = true;
		
		// The engine is handed the line drawer of the new camera so shot lines draw in the visible
		// view.
		engineDLL.SetLine(gameCamera[currentCamera].gameObject.GetComponent<DrawLine>());
		flareManager.SwitchCamera(gameCamera[currentCamera]);
	}
	

	// Set a camera at any position.
	public void SetLookCamera(int num, float posx, float posy, float posz, float lookatx,float lookaty,float lookatz)
	{
		gameCamera[num].transform.position 			= new Vector3(posx,posy,posz);
		gameCamera[num].transform.LookAt(new Vector3(lookatx,lookaty,lookatz));
	}
	
	// Switch to the given game camera and enable it.
	public DrawLine SwitchCamera(int c) 
	{
		orbitCamera.enabled = false;
		Log("Switching to Camera " + c + " of " +  gameCamera.Count);
		// An index past the list end leaves the current camera unchanged and returns its line
		// drawer.
		if(c >= gameCamera.Count) 
		{
			return gameCamera[currentCamera].gameObject.GetComponent<DrawLine>();
		}
		Log("Camera name: " + gameCamera[c].name);
		
		gameCamera[currentCamera].enabled = false;
		
		gameCamera[currentCamera].gameObject.GetComponent<DrawLine>().enabled = false;
		
		currentCamera = c;
		gameCamera[c].enabled = true;
		
		flareManager.SwitchCamera(gameCamera[currentCamera]);
		
		gameCamera[currentCamera].gameObject.GetComponent<DrawLine>().enabled = true;
		
		return gameCamera[currentCamera].gameObject.GetComponent<DrawLine>();
	}
	
	// Returns the camera the player last chose.
	public int getCurrentCamera() 
	{
		return userSetCurrentCamera;
	}
	
	// This is for the static camera views.
	public void SetIntroCamera(bool state) 
	{
		if (state == true) 
		{
			SwitchCamera(7);
		} 
		else 
		{
			SwitchCamera(userSetCurrentCamera);
		}
	}
	
	public void MessageBarOn(string text) 
	{
		text = text.Replace("|", "\n");
		messageBarLabel.text = text;
		
		StartCoroutine(MessageOnContinue(text));
	}
	
	IEnumerator MessageOnContinue(string text) 
	{
		// The short wait lets the label resize the sprite to the new text before its height is
		// read.
		yield return new WaitForSeconds(0.1f);

		// Starts the bar one and a half heights plus 2 above its rest point: a height of 40 gives
		// 2 + 40 + 20 = 62.
		msgWindowOffset = 2 + messageBarSprite.localSize.y + (messageBarSprite.localSize.y * 0.5f);

		messageBarTweenPosition.duration = 1.0f;
		messageBarTweenPosition.from.y = msgWindowOffset;
		messageBarTweenPosition.to.y = 0;
		
		messageBarTweenPosition.PlayForward();
	}
	
	public void MessageBarOff()
	{
		messageBarTweenPosition.from.y = 201;
		messageBarTweenPosition.duration = 1.0f;
		messageBarTweenPosition.PlayReverse();
	}
	
	public void MessageBarUpdate(string text) 
	{
		messageBarLabel.text = text;
	}
	
	// This handles the pausing of the game simply by killing off teh player control script. This is so the player game control wont constantly update or receive player inputs.
	public void Pause()
	{
		paused = !paused;
		// Pausing stops the engine component, not this script, so camera input keeps its own check
		// on GB.GamePaused.
		engineDLL.enabled = !paused;
		pauseMenu.SetActive(paused);
	}
}
