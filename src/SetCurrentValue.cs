/*
 * Drives one options control on a menu, chosen by GlobalType: a three- or four-button selector, a
 * toggle or a slider. Start finds GlobalBase and the object that opens store popups, takes a
 * snapshot of the purchase flags, and pushes GB's saved value into the control. Only after that is
 * initialised set, so user handlers stay inert while the restore runs. The handlers without
 * arguments are UI callbacks that write the choice to GB and its prefs. A locked choice opens the
 * store instead of being saved. Update watches purchase flags and selects a newly bought item.
 */
using UnityEngine;
using System.Collections;
using System;

public class SetCurrentValue : MonoBehaviour {
	
	/// <summary>
	/// Selects the restore branch in Start; MultiButton has no branch there, and Slider only
	/// fetches its label.
	/// </summary>
	public enum UITYPE{
		Slider,
		MultiButton,
		FXVolume,
		MusicVolume,
		RenderQuality,
		Guides,
		AutoChalk,
		Cue,
		PracticeAILevel,
		NumberOfReds
	}	
	/// <summary>
	/// Must match the control this sits on: RenderQuality and Guides index buttons 0–2, Cue indexes
	/// buttons 0–3, and the slider types use slider and thisLabel.
	/// </summary>
	public UITYPE GlobalType = UITYPE.Slider;		
	UILabel thisLabel;	
	/// <summary>
	/// realValue holds the raw 0–1 slider position and fvalue that position scaled by the step
	/// count in the volume and AI handlers; SetReds stores the raw position in fvalue instead.
	/// </summary>
	public int value = 1;
	public float fvalue = 1f;
	public float realValue = 1f;
	/// <summary>
	/// Copy of the saved GB setting read in Start and handed to the matching restore method.
	/// </summary>
	int state = 1;
	GlobalBase GB;
	FrontEndControl FC;
	/// <summary>
	/// Start sets only one of FC and ST; store popups go through ST when it is non-null, otherwise
	/// through FC.
	/// </summary>
	ObbevikTest ST;
	UIPanel root;
	/// <summary>
	/// False until Start ends and again while DelayedDisable runs; every user handler checks it, so
	/// callbacks arriving during a restore neither save nor play sounds.
	/// </summary>
	bool initialised = false;
	public ToggleColliders rootColliderToggle;
	public bool popUpIsActive;
	
	/// <summary>
	/// One option's two sprite objects; the selected option shows onSprite and hides offSprite, and
	/// every other option does the reverse.
	/// </summary>
	[Serializable]
	public class BUTTON
	{
		public GameObject onSprite;
		public GameObject offSprite;		
	}
	
	public BUTTON[] buttons;	

	int currentSelection = 0;
	
	/// <summary>
	/// Each button handler's flag starts false, and its first call only sets the flag, so the
	/// handler acts from its second call onward.
	/// </summary>
	bool SetRenderQuality1Flag = false;
	bool SetRenderQuality2Flag = false;
	bool SetRenderQuality3Flag = false;
	
	bool SetGuidesFastFlag = false;
	bool SetGuidesBasicFlag = false;
	bool SetGuidesProFlag = false;
	
	bool SetCue1Flag = false;
	bool SetCue2Flag = false;
	bool SetCue3Flag = false;
	bool SetCue4Flag = false;
	
	public UIToggle toggle;
	bool SetAutoChalkFlag = false;
	
	public UISlider slider;

	/// <summary>
	/// Gates only the Log helper; the print calls elsewhere ignore it.
	/// </summary>
	bool LogToConsole = true;

	//For indicator arrows if the user changes the iap while this button is current.
	bool[] LastIAPGainedCheck = new bool[9];
	void Log(object log){
		if(LogToConsole){
			Debug.Log(log);
		}
	}

	void Start () {
		Log ("Initialising SetCurrentValue on "+gameObject.name);
		GB = GameObject.Find("GlobalBase").GetComponent<GlobalBase>();
		// Picks the store-popup owner: the front-end controller when that named object exists,
		// otherwise the ObbevikTest component on the other named object.
		if(GameObject.Find("Front End Controller")){
			FC = GameObject.Find("Front End Controller").GetComponent<FrontEndControl>();
			Log ("Referenced FC ("+gameObject.name+")");
		}else{
			ST = GameObject.Find("Obbevik's Top level").GetComponent<ObbevikTest>();
			Log ("Referenced ST ("+gameObject.name+")");
		}

		// Snapshot of the nine purchase flags, so Update only reacts to ones that change after
		// Start.
		for (int i = 0; i < 9; i++) {
			LastIAPGainedCheck[i] = GB.IAPGained[i];
		}

		switch(GlobalType){		
			
			case UITYPE.Slider:
			{				
				thisLabel = GetComponent<UILabel>();								
			}
				break;			
			case UITYPE.PracticeAILevel:
			{				
				thisLabel = GetComponent<UILabel>();				
				state = GB.PracticeAILevel;
				SetPracticeAILevel(state);
			}
				break;
			case UITYPE.NumberOfReds:
			{				
				thisLabel = GetComponent<UILabel>();				
				state = GB.PracticeNumReds;
				SetReds(state);
			}
				break;		
			case UITYPE.RenderQuality:
			{
				// All off sprites are switched on first; the restore then sets each button's on
				// and off sprite for the saved index.
				buttons[0].offSprite.SetActive(true);
				buttons[1].offSprite.SetActive(true);
				buttons[2].offSprite.SetActive(true);
				state = GB.Options_Render;
				RestoreRenderQuality(state);
			}
				break;
			case UITYPE.FXVolume:
			{
				thisLabel = GetComponent<UILabel>();
				state = GB.Options_SFX;
				SetFXVolume(state);
			}
				break;
			case UITYPE.MusicVolume:
			{
				thisLabel = GetComponent<UILabel>();
				state = GB.Options_Music;
				SetMusicVolume(state);
			}
				break;
			case UITYPE.Guides:
			{
				buttons[0].offSprite.SetActive(true);
				buttons[1].offSprite.SetActive(true);
				buttons[2].offSprite.SetActive(true);
				
				state = GB.Options_GuidesType;
				RestoreGuides(state);
			}
				break;
			case UITYPE.Cue:
			{
				buttons[0].offSprite.SetActive(true);
				buttons[1].offSprite.SetActive(true);
				buttons[2].offSprite.SetActive(true);
				buttons[3].offSprite.SetActive(true);
				state = GB.Options_Cue;
				RestoreCues(state);
			}
				break;
			case UITYPE.AutoChalk:
			{
				print("Setup Chalk");
				state = GB.Options_AutoChalk;
				SetAutoChalk(state);				
			}
				break;
			default:
				break;
		}
		
		Log ("Setting initialised = true on "+gameObject.name);
		initialised = true;
	}	
	
	///////////////////////HandleRenderQuality////////////////
	public void SetRenderQuality1()
	{		
		if(SetRenderQuality1Flag && initialised)
		{
			//button pressed sound
			if(GB.Options_SFX!=0)
				GB.audioManager.PlayFX("SFX",222,GB.Options_SFX/100f);
			
			buttons[0].onSprite.SetActive(true);
			buttons[0].offSprite.SetActive(false);
			buttons[1].onSprite.SetActive(false);
			buttons[1].offSprite.SetActive(true);
			buttons[2].onSprite.SetActive(false);
			buttons[2].offSprite.SetActive(true);
			
			// Render quality saves the button index directly: button 0 saves 0, button 1 saves 1
			// and button 2 saves 2.
			currentSelection = 0;
			GB.Options_Render = currentSelection;
			GB.MyPrefs_SetInt("Options_Render",GB.Options_Render);
			
			// PlayerControl is looked up only in the two venue scenes, where it refreshes its ball
			// sprites for the new setting.
			if((Application.loadedLevelName == "VENUE_ROOT") || (Application.loadedLevelName == "VenueLoader"))
				FindObjectOfType<PlayerControl>().SetBallSpritesMode();
		}	
		
		SetRenderQuality1Flag = true;
	}
	
	public void SetRenderQuality2()
	{		
		if(SetRenderQuality2Flag && initialised)
		{
			//button pressed sound
			if(GB.Options_SFX!=0)
				GB.audioManager.PlayFX("SFX",222,GB.Options_SFX/100f);
			
			buttons[0].onSprite.SetActive(false);
			buttons[0].offSprite.SetActive(true);
			buttons[1].onSprite.SetActive(true);
			buttons[1].offSprite.SetActive(false);
			buttons[2].onSprite.SetActive(false);
			buttons[2].offSprite.SetActive(true);
			
			currentSelection = 1;
			GB.Options_Render = currentSelection;
			GB.MyPrefs_SetInt("Options_Render",GB.Options_Render);
			
			if((Application.loadedLevelName == "VENUE_ROOT") || (Application.loadedLevelName == "VenueLoader"))
				FindObjectOfType<PlayerControl>().SetBallSpritesMode();
		}		
		
		SetRenderQuality2Flag = true;
	}
	
	public void SetRenderQuality3()
	{	
		if(SetRenderQuality3Flag && initialised)
		{
			//button pressed sound
			if(GB.Options_SFX!=0)
				GB.audioManager.PlayFX("SFX",222,GB.Options_SFX/100f);
			
			buttons[0].onSprite.SetActive(false);
			buttons[0].offSprite.SetActive(true);
			buttons[1].onSprite.SetActive(false);
			buttons[1].offSprite.SetActive(true);
			buttons[2].onSprite.SetActive(true);
			buttons[2].offSprite.SetActive(false);
			
			currentSelection = 2;
			GB.Options_Render = currentSelection;
			GB.MyPrefs_SetInt("Options_Render",GB.Options_Render);
			
			if((Application.loadedLevelName == "VENUE_ROOT") || (Application.loadedLevelName == "VenueLoader"))
				FindObjectOfType<PlayerControl>().SetBallSpritesMode();
		}
		SetRenderQuality3Flag = true;
	}
	
	/// <summary>
	/// Any value other than 0 or 1 selects the third button. Nothing is persisted and initialised
	/// is not checked, so this is safe to call from Start.
	/// </summary>
	public void RestoreRenderQuality(int s)
	{
		currentSelection = s;
		if(s==0)
		{
			buttons[0].onSprite.SetActive(true);
			buttons[0].offSprite.SetActive(false);
			buttons[1].onSprite.SetActive(false);
			buttons[1].offSprite.SetActive(true);
			buttons[2].onSprite.SetActive(false);
			buttons[2].offSprite.SetActive(true);
		}
		else if(s==1)
		{
			buttons[0].onSprite.SetActive(false);
			buttons[0].offSprite.SetActive(true);
			buttons[1].onSprite.SetActive(true);
			buttons[1].offSprite.SetActive(false);
			buttons[2].onSprite.SetActive(false);
			buttons[2].offSprite.SetActive(true);
		}
		else
		{
			buttons[0].onSprite.SetActive(false);
			buttons[0].offSprite.SetActive(true);
			buttons[1].onSprite.SetActive(false);
			buttons[1].offSprite.SetActive(true);
			buttons[2].onSprite.SetActive(true);
			buttons[2].offSprite.SetActive(false);
		}
		
	}
	
	///////////////////////HandleGuides////////////////
	public void SetGuidesFast()
	{
		if(SetGuidesFastFlag && initialised)
		{
			//button pressed sound
			if(GB.Options_SFX!=0)
				GB.audioManager.PlayFX("SFX",222,GB.Options_SFX/100f);
			
			buttons[0].onSprite.SetActive(true);
			buttons[0].offSprite.SetActive(false);
			buttons[1].onSprite.SetActive(false);
			buttons[1].offSprite.SetActive(true);
			buttons[2].onSprite.SetActive(false);
			buttons[2].offSprite.SetActive(true);			
			
			// Guides save a code that differs from the button index: button 0 saves 2, button 1
			// saves 0, button 2 saves 1; RestoreGuides maps these back.
			currentSelection = 2;
			GB.Options_GuidesType = currentSelection;
			GB.MyPrefs_SetInt("Options_GuidesType",GB.Options_GuidesType);
		}
		SetGuidesFastFlag = true;
	}
	
	public void SetGuidesBasic()
	{
		if(SetGuidesBasicFlag && initialised)
		{
			//button pressed sound
			if(GB.Options_SFX!=0)
				GB.audioManager.PlayFX("SFX",222,GB.Options_SFX/100f);
			
			buttons[0].onSprite.SetActive(false);
			buttons[0].offSprite.SetActive(true);
			buttons[1].onSprite.SetActive(true);
			buttons[1].offSprite.SetActive(false);
			buttons[2].onSprite.SetActive(false);
			buttons[2].offSprite.SetActive(true);
			
			currentSelection = 0;
			GB.Options_GuidesType = currentSelection;
			GB.MyPrefs_SetInt("Options_GuidesType",GB.Options_GuidesType);
		}
		SetGuidesBasicFlag = true;
	}
	
	public void SetGuidesPro()
	{
		if(SetGuidesProFlag && initialised)
		{
			//button pressed sound
			if(GB.Options_SFX!=0)
				GB.audioManager.PlayFX("SFX",222,GB.Options_SFX/100f);
			
			// The third guide option needs purchase 4. Without it the selection and prefs stay
			// unchanged, and the store opens on item 4 unless its popup is already showing.
			if(GB.IAPGained[4])
			{
				buttons[0].onSprite.SetActive(false);
				buttons[0].offSprite.SetActive(true);
				buttons[1].onSprite.SetActive(false);
				buttons[1].offSprite.SetActive(true);
				buttons[2].onSprite.SetActive(true);
				buttons[2].offSprite.SetActive(false);
				
				currentSelection = 1;
				GB.Options_GuidesType = currentSelection;
				GB.MyPrefs_SetInt("Options_GuidesType",GB.Options_GuidesType);
			}
			else
			{
				print("We need to an IAP to do this!\n");
				if(ST == null)
				{
					if(!FC.storePopup.gameObject.activeInHierarchy)
						FC.STOREPOPUP(4);
				}
				else
				{
					if(!ST.storePopup.gameObject.activeInHierarchy)
						ST.STOREPOPUP(4);
				}
				
			}
		}
		SetGuidesProFlag = true;
	}
	
	/// <summary>
	/// Maps saved codes to buttons: 0 selects button 1, 1 selects button 2, and any other value
	/// selects button 0.
	/// </summary>
	public void RestoreGuides(int s)
	{
		currentSelection = s;
		if(s==0)
		{
			buttons[0].onSprite.SetActive(false);
			buttons[0].offSprite.SetActive(true);
			buttons[1].onSprite.SetActive(true);
			buttons[1].offSprite.SetActive(false);
			buttons[2].onSprite.SetActive(false);
			buttons[2].offSprite.SetActive(true);
		}
		else if(s==1)
		{
			buttons[0].onSprite.SetActive(false);
			buttons[0].offSprite.SetActive(true);
			buttons[1].onSprite.SetActive(false);
			buttons[1].offSprite.SetActive(true);
			buttons[2].onSprite.SetActive(true);
			buttons[2].offSprite.SetActive(false);
		}
		else
		{
			buttons[0].onSprite.SetActive(true);
			buttons[0].offSprite.SetActive(false);
			buttons[1].onSprite.SetActive(false);
			buttons[1].offSprite.SetActive(true);
			buttons[2].onSprite.SetActive(false);
			buttons[2].offSprite.SetActive(true);
		}
	}
	
	///////////////////////HandleCues////////////////
	public void SetCues1()
	{
		// Cues 1 and 2 need no purchase; these two handlers play the click after saving rather
		// than before.
		if(SetCue1Flag && initialised)
		{
			buttons[0].onSprite.SetActive(true);
			buttons[0].offSprite.SetActive(false);
			buttons[1].onSprite.SetActive(false);
			buttons[1].offSprite.SetActive(true);
			buttons[2].onSprite.SetActive(false);
			buttons[2].offSprite.SetActive(true);			
			buttons[3].onSprite.SetActive(false);
			buttons[3].offSprite.SetActive(true);
			
			currentSelection = 0;
			GB.Options_Cue = currentSelection;
			GB.MyPrefs_SetInt("Options_Cue",GB.Options_Cue);
			
			if(GB.Options_SFX!=0)
				GB.audioManager.PlayFX("SFX",222,GB.Options_SFX/100f);
		}
		SetCue1Flag = true;
	}
	
	public void SetCues2()
	{
		if(SetCue2Flag && initialised)
		{
			buttons[0].onSprite.SetActive(false);
			buttons[0].offSprite.SetActive(true);
			buttons[1].onSprite.SetActive(true);
			buttons[1].offSprite.SetActive(false);
			buttons[2].onSprite.SetActive(false);
			buttons[2].offSprite.SetActive(true);
			buttons[3].onSprite.SetActive(false);
			buttons[3].offSprite.SetActive(true);
			
			currentSelection = 1;
			GB.Options_Cue = currentSelection;
			GB.MyPrefs_SetInt("Options_Cue",GB.Options_Cue);
			
			if(GB.Options_SFX!=0)
				GB.audioManager.PlayFX("SFX",222,GB.Options_SFX/100f);
		}
		SetCue2Flag = true;
	}
	
	public void SetCues3()
	{
		if(SetCue3Flag && initialised)
		{				
			//button pressed sound
			if(GB.Options_SFX!=0)
				GB.audioManager.PlayFX("SFX",222,GB.Options_SFX/100f);
			
			// Cue 3 needs purchase 2 and cue 4 needs purchase 3; without it Options_Cue keeps its
			// old value and the store opens on that item index.
			if(GB.IAPGained[2])
			{
				buttons[0].onSprite.SetActive(false);
				buttons[0].offSprite.SetActive(true);
				buttons[1].onSprite.SetActive(false);
				buttons[1].offSprite.SetActive(true);
				buttons[2].onSprite.SetActive(true);
				buttons[2].offSprite.SetActive(false);
				buttons[3].onSprite.SetActive(false);
				buttons[3].offSprite.SetActive(true);
				
				currentSelection = 2;
				GB.Options_Cue = currentSelection;
				GB.MyPrefs_SetInt("Options_Cue",GB.Options_Cue);
			}
			else
			{
				Log("We need to an IAP to do this!\n");
				if(ST == null)
				{
					if(!FC.storePopup.gameObject.activeSelf)
						FC.STOREPOPUP(2);
				}	
				else
				{
					if(!ST.storePopup.gameObject.activeSelf)
						ST.STOREPOPUP(2);
				}	
			}			
		}
		SetCue3Flag = true;
	}
	
	public void SetCues4()
	{
		if(SetCue4Flag && initialised)
		{
			//button pressed sound
			if(GB.Options_SFX!=0)
				GB.audioManager.PlayFX("SFX",222,GB.Options_SFX/100f);
			
			if(GB.IAPGained[3])
			{
				buttons[0].onSprite.SetActive(false);
				buttons[0].offSprite.SetActive(true);
				buttons[1].onSprite.SetActive(false);
				buttons[1].offSprite.SetActive(true);
				buttons[2].onSprite.SetActive(false);
				buttons[2].offSprite.SetActive(true);
				buttons[3].onSprite.SetActive(true);
				buttons[3].offSprite.SetActive(false);
				
				currentSelection = 3;
				GB.Options_Cue = currentSelection;
				GB.MyPrefs_SetInt("Options_Cue",GB.Options_Cue);
			}
			else
			{
				print("We need to an IAP to do this!\n");
				if(ST == null)
				{
					if(!FC.storePopup.gameObject.activeInHierarchy)
						FC.STOREPOPUP(3);
				}
				else
				{
					if(!ST.storePopup.gameObject.activeInHierarchy)
						ST.STOREPOPUP(3);
				}
			}			
		}
		SetCue4Flag = true;
	}
	
	/// <summary>
	/// Values 0–2 select the button with that index; any other value selects the fourth button.
	/// </summary>
	public void RestoreCues(int s)
	{		
		currentSelection = s;
		Log ("Restore Cues to default: "+s);
		if(s==0)
		{
			buttons[0].onSprite.SetActive(true);
			buttons[0].offSprite.SetActive(false);
			buttons[1].onSprite.SetActive(false);
			buttons[1].offSprite.SetActive(true);
			buttons[2].onSprite.SetActive(false);
			buttons[2].offSprite.SetActive(true);
			buttons[3].onSprite.SetActive(false);
			buttons[3].offSprite.SetActive(true);
			
		}
		else if(s==1)
		{
			
			buttons[0].onSprite.SetActive(false);
			buttons[0].offSprite.SetActive(true);
			buttons[1].onSprite.SetActive(true);
			buttons[1].offSprite.SetActive(false);
			buttons[2].onSprite.SetActive(false);
			buttons[2].offSprite.SetActive(true);			
			buttons[3].onSprite.SetActive(false);
			buttons[3].offSprite.SetActive(true);
		}
		else if(s==2)
		{
			buttons[0].onSprite.SetActive(false);
			buttons[0].offSprite.SetActive(true);
			buttons[1].onSprite.SetActive(false);
			buttons[1].offSprite.SetActive(true);
			buttons[2].onSprite.SetActive(true);
			buttons[2].offSprite.SetActive(false);
			buttons[3].onSprite.SetActive(false);
			buttons[3].offSprite.SetActive(true);
		}
		else
		{
			buttons[0].onSprite.SetActive(false);
			buttons[0].offSprite.SetActive(true);
			buttons[1].onSprite.SetActive(false);
			buttons[1].offSprite.SetActive(true);
			buttons[2].onSprite.SetActive(false);
			buttons[2].offSprite.SetActive(true);
			buttons[3].onSprite.SetActive(true);
			buttons[3].offSprite.SetActive(false);
		}
	}
	
	///////////////////////HandleChalk////////////////
	public void SetAutoChalk()
	{
		if(SetAutoChalkFlag && initialised)
		{
			//button pressed sound
			if(GB.Options_SFX!=0)
				GB.audioManager.PlayFX("SFX",222,GB.Options_SFX/100f);
			
			// Without purchase 1 the toggle is forced back off, nothing is saved and the store
			// opens on item 1; with it, the toggle that raised this event (UIToggle.current) saves
			// 1 when ticked and 0 when not.
			if(!GB.IAPGained[1])
			{
				toggle.value = false;
				if(ST == null)
				{
					if(!FC.storePopup.gameObject.activeInHierarchy)
						FC.STOREPOPUP(1);
				}			
				else
				{
					if(!ST.storePopup.gameObject.activeInHierarchy)
						ST.STOREPOPUP(1);
				}
			}
			else
			{
				GB.Options_AutoChalk = (UIToggle.current.value)?1:0;
				GB.MyPrefs_SetInt("Options_AutoChalk",GB.Options_AutoChalk);
			}
		}
		SetAutoChalkFlag = true;
	}
	
	/// <summary>
	/// Restore path: only 1 ticks the toggle, any other value clears it, and nothing is saved here.
	/// </summary>
	public void SetAutoChalk(int s)
	{		
		toggle.value = (s==1)?true:false;
	}
	
	///////////////////////HandleVolumeFX////////////////
	public void SetFXVolume()
	{
		if(initialised)
		{
			// Example: on an 11-step slider at position 0.7, fvalue = 10 × 0.7 = 7, so value = 70
			// and the label reads 70%; at position 0 the label reads OFF and 0 is stored.
			realValue = UIProgressBar.current.value;
			fvalue = (UIProgressBar.current.numberOfSteps-1) * realValue;
			value = ((int)(Mathf.Round(fvalue))*10);
			if(fvalue == 0f)
			{
				thisLabel.text = "OFF";
			}
			else
			{
				thisLabel.text = value+"%";
			}
			
			// Saving and the preview sound happen only when the stored percentage changes, so drag
			// callbacks within the same step do neither.
			float prevVal = GB.Options_SFX;			
			GB.Options_SFX = value;
			
			if(GB.Options_SFX != prevVal)
			{
				GB.MyPrefs_SetInt("Options_SFX",GB.Options_SFX);
				
				if(GB.Options_SFX != 0)
					GB.audioManager.PlayFX("SFX",GB.Options_SFX,GB.Options_SFX/100f);
			}
		}
	}
	
	public void SetFXVolume(int s)
	{
		// Restores a saved percentage as a slider position, so 70 becomes 0.7; this method writes
		// neither the label nor GB.
		slider.value = s*0.01f;
	}	
	
	///////////////////////HandleVolumeMu////////////////
	public void SetMusicVolume()
	{
		if(initialised)
		{
			realValue = UIProgressBar.current.value;
			fvalue = (UIProgressBar.current.numberOfSteps-1) * realValue;			
			value = ((int)(Mathf.Round(fvalue))*10);
			if(fvalue == 0f)
			{
				thisLabel.text = "OFF";
			}
			else
			{
				thisLabel.text = value+"%";
			}
			
			float prevVal = GB.Options_Music;	
			GB.Options_Music = value;
			
			if(GB.Options_Music != prevVal)
			{
				// The new level is applied to the music at once as a 0–1 fraction, then persisted.
				GB.audioManager.ChangeMusicVol(GB.Options_Music/100f);
				GB.MyPrefs_SetInt("Options_Music",GB.Options_Music);
			}
		}
	}
	
	public void SetMusicVolume(int s)
	{
		slider.value = s*0.01f;
	}
	
	public void SetPracticeAILevel()
	{
		if(initialised)
		{
			// Example: with 9 steps, position 0.5 gives fvalue 4 and level 5; position 0 is level
			// 1.
			realValue = UIProgressBar.current.value;
			fvalue = (UIProgressBar.current.numberOfSteps-1) * realValue;	
			value = ((int)(Mathf.Round(fvalue)))+1;
			// Without purchase 0 only levels 1–3 are allowed. A higher choice locks the control,
			// stores 3, opens the store on item 0 and puts the slider back at 0.25, which is level
			// 3 at one eighth per level.
			if(!GB.IAPGained[0] && value > 3)
			{
				// Clearing initialised first makes the callbacks raised by the slider resets below
				// return early; DelayedDisable restores it after 1.5 seconds.
				initialised = false;
				slider.enabled = false;
				rootColliderToggle.EnableColliders(false);
				slider.gameObject.collider.enabled = false;	
				StartCoroutine(DelayedDisable());	
				value = 3;
				GB.PracticeAILevel = value;
				thisLabel.text = ""+value;	
				SetPracticeAILevel(value);
				
				if(ST == null)
				{
					if(!FC.storePopup.gameObject.activeInHierarchy)
						FC.STOREPOPUP(0);
				}		
				else
				{
					if(!ST.storePopup.gameObject.activeInHierarchy)
						ST.STOREPOPUP(0);
				}	
				
				slider.value = 0.25f;
				return;
			}
			
			GB.PracticeAILevel = value;
			thisLabel.text = ""+value;	
			Log("User setting SetPracticeAILevel: " + value);
		}
	}
	
	public void SetPracticeAILevel(int s)
	{
		Log ("Restore SetPracticeAILevel to default: "+(s-1)*0.125f+" where GB passed "+s);
		// The restore uses an eighth of the slider per level, from level 1 at the lowest step.
		slider.value = ((s-1)*0.125f);		
	}
	
	public void SetReds()
	{
		if(initialised)
		{
			// value feeds only the log line at the end; the stored count comes from the bands on
			// the raw position below.
			if(UIProgressBar.current.value > 0f)
				value = (int)(UIProgressBar.current.numberOfSteps * UIProgressBar.current.value);
			else
				value = 0;			
			fvalue = UIProgressBar.current.value;
			
			// Without purchase 0 the count stays at 10. Choosing either end snaps the slider back
			// to the middle and opens the store on item 0, and the top end also turns off the root
			// colliders.
			if(!GB.IAPGained[0])
			{
				if(fvalue < 0.1f)
				{
					thisLabel.text = "10";
					GB.PracticeNumReds = 10;	
					slider.value = 0.5f;
					if(ST == null)
					{
						if(!FC.storePopup.gameObject.activeInHierarchy)
							FC.STOREPOPUP(0);
					}	
					else
					{
						if(!ST.storePopup.gameObject.activeInHierarchy)
							ST.STOREPOPUP(0);
					}	
				}
				else
					if(fvalue > 0.1f && fvalue < 0.9f)
					{
						thisLabel.text = "10";
						GB.PracticeNumReds = 10;	
					}else
						if(fvalue > 0.9f)
						{
							thisLabel.text = "10";
							GB.PracticeNumReds = 10;	
							slider.value = 0.5f;
							rootColliderToggle.EnableColliders(false);
							if(ST == null)
							{
								if(!FC.storePopup.gameObject.activeInHierarchy)
									FC.STOREPOPUP(0);
							}	
							else
							{
								if(!ST.storePopup.gameObject.activeInHierarchy)
									ST.STOREPOPUP(0);
							}
						}				
			}
			else
			{
				// With the purchase, a position below 0.1 gives 6 reds, the middle band gives 10,
				// and above 0.9 gives 15; these match the 0, 0.5 and 1 positions that SetReds(int)
				// restores.
				if(fvalue < 0.1f)
				{
					thisLabel.text = "6";
					GB.PracticeNumReds = 6;				
				}
				else
				if(fvalue > 0.1f && fvalue < 0.9f)
				{
					thisLabel.text = "10";
					GB.PracticeNumReds = 10;				
				}else
				if(fvalue > 0.9f)
				{
					thisLabel.text = "15";
					GB.PracticeNumReds = 15;				
				}
				
			}
			
			Log("User setting SetReds: "+value);			
		}
	}
	
	/// <summary>
	/// Only 6, 10 and 15 move the slider; any other count leaves it where it is.
	/// </summary>
	public void SetReds(int s)
	{
		if(s == 6)
		{
			slider.value = 0f;
		}
		
		if(s == 10)
		{
			slider.value = 0.5f;
		}
		
		if(s == 15)
		{
			slider.value = 1f;
		}	
		Log ("Restore SetReds to default: "+s);		
	}	
	
	/// <summary>
	/// Keeps the handlers blocked for 1.5 seconds while the store opens, then re-enables them and
	/// the slider.
	/// </summary>
	IEnumerator DelayedDisable()
	{
		Log ("Running DelayedDisabled() on "+gameObject.name);
		initialised = false;
		yield return new WaitForSeconds(1.5f) ;	
		initialised = true;
		slider.enabled = true;
	}

	/// <summary>
	/// Reacts only to a purchase flag that turned true since the last frame. The matching control
	/// jumps to the new item and GB's option is set, but prefs are not written here.
	/// </summary>
	void Update () {
		if(GlobalType == UITYPE.AutoChalk){
			if(LastIAPGainedCheck[1] != GB.IAPGained[1] && GB.IAPGained[1]){
				SetAutoChalk(1);
				GB.Options_AutoChalk = 1;
			}
		}

		if(GlobalType == UITYPE.Cue){
			if(LastIAPGainedCheck[2] != GB.IAPGained[2] && GB.IAPGained[2]){
				RestoreCues(2);
				GB.Options_Cue = 2;
			}
			if(LastIAPGainedCheck[3] != GB.IAPGained[3] && GB.IAPGained[3]){
				RestoreCues(3);
				GB.Options_Cue = 3;
			}
		}

		if(GlobalType == UITYPE.Guides){
			if(LastIAPGainedCheck[4] != GB.IAPGained[4] && GB.IAPGained[4]){
				RestoreGuides(1);
				GB.Options_GuidesType = 1;
			}
		}
		// The snapshot is refreshed every frame for all nine flags whatever the control type, so
		// each change is acted on once.
		for (int i = 0; i < 9; i++) {
			LastIAPGainedCheck[i] = GB.IAPGained[i];
		}
	}
}
