/*
 * Drives SetCurrentValue option widgets through simulated clicks, toggle changes and slider moves.
 * It then checks which buttons are lit, what GlobalBase holds, what PlayerPrefs saved, which sound
 * played and which entry the store popup shows. Most tests call Start, then run one Host.Frame so
 * the widget can show the current setting before any input. A locked choice is unlocked by setting
 * an IAPGained slot, and the store list test builds a FrontEndInitialize on its own.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class OptionsTests
{
	/// <summary>
	/// Set by Start and read by the assertions; xUnit makes a new instance for each test, so
	/// nothing carries over between tests.
	/// </summary>
	GlobalBase GB;
	FrontEndControl FC;

	/// <summary>
	/// Boots a fresh game into GB, then builds the controller and one widget inside Host.Build.
	/// buttons sets how many on/off sprite pairs the widget holds, and steps sets the slider's
	/// numberOfSteps. The tests use 11 steps for volumes in tens, 9 for AI levels 1 to 9 and 3 for
	/// the reds choices.
	/// </summary>
	SetCurrentValue Start(SetCurrentValue.UITYPE type, int buttons = 0, int steps = 0)
	{
		GB = Scenes.Boot();
		// Assigned inside the build callback, so it is read only after Host.Build has run it.
		SetCurrentValue widget = null;
		Host.Build(() =>
		{
			FC = Scenes.StoreController<FrontEndControl>("Front End Controller");
			widget = Scenes.Widget(type, buttons);
			widget.slider.numberOfSteps = steps;
		});
		return widget;
	}

	/// <summary>
	/// A button counts as lit only when its on sprite is active and its off sprite inactive, so a
	/// pair left both on or both off reads false.
	/// </summary>
	static bool[] Lit(SetCurrentValue widget)
	{
		return widget.buttons.Select(b => b.onSprite.activeSelf && !b.offSprite.activeSelf).ToArray();
	}

	[Fact]
	public void RenderQualityIsRestoredChangedSavedAndSounded()
	{
		SetCurrentValue widget = Start(SetCurrentValue.UITYPE.RenderQuality, 3);
		UIToggle[] buttons = Scenes.Buttons(widget.SetRenderQuality1, widget.SetRenderQuality2, widget.SetRenderQuality3);
		Host.Frame();
		// On a fresh boot the third of the three render quality buttons is lit.
		Assert.Equal(new[] { false, false, true }, Lit(widget));

		// Click flips the toggle, whose onChange runs SetRenderQuality1; the change is kept in GB,
		// saved, and confirmed with a full-volume sound.
		Scenes.Click(buttons[0]);

		Assert.Equal(new[] { true, false, false }, Lit(widget));
		Assert.Equal(0, GB.Options_Render);
		Assert.Equal(0, PlayerPrefs.GetInt("Options_Render"));
		Assert.Equal("fx222", Host.Played.Last().clip.name);
		Assert.Equal(1f, Host.Played.Last().volume);
	}

	[Fact]
	public void GuidesSaveTheirMappedValueAndProGuidesNeedTheirPurchase()
	{
		SetCurrentValue widget = Start(SetCurrentValue.UITYPE.Guides, 3);
		UIToggle[] buttons = Scenes.Buttons(widget.SetGuidesFast, widget.SetGuidesBasic, widget.SetGuidesPro);
		Host.Frame();
		// A fresh boot lights the middle guide button.
		Assert.Equal(new[] { false, true, false }, Lit(widget));

		// Pro guides without purchase slot 4 open the store popup on that entry and leave the
		// guide type at 0.
		Scenes.Click(buttons[2]);
		Assert.Equal("Pro Guides", Scenes.Shown(FC));
		Assert.Equal(0, GB.Options_GuidesType);

		Scenes.Click(buttons[0]);
		// Stored values differ from button positions: the first button saves 2, and once slot 4 is
		// bought the third saves 1.
		Assert.Equal(2, PlayerPrefs.GetInt("Options_GuidesType"));
		Assert.Equal(new[] { true, false, false }, Lit(widget));

		GB.IAPGained[4] = true;
		Scenes.Click(buttons[2]);
		Assert.Equal(1, PlayerPrefs.GetInt("Options_GuidesType"));
		Assert.Equal(new[] { false, false, true }, Lit(widget));
	}

	[Fact]
	public void LockedCuesOpenTheStoreAndABoughtCueIsSelectedOnce()
	{
		SetCurrentValue widget = Start(SetCurrentValue.UITYPE.Cue, 4);
		UIToggle[] buttons = Scenes.Buttons(widget.SetCues1, widget.SetCues2, widget.SetCues3, widget.SetCues4);
		Host.Frame();

		// The fourth cue is locked, so its click opens the store instead of changing Options_Cue.
		Scenes.Click(buttons[3]);
		Assert.Equal("Vintage Pro Cue", Scenes.Shown(FC));
		Assert.Equal(0, GB.Options_Cue);

		Scenes.Click(buttons[1]);
		Assert.Equal(1, PlayerPrefs.GetInt("Options_Cue"));

		// Buying slot 2 and running a frame selects cue 2 and lights the third button. The click
		// back to cue 0 then survives a further frame, so the purchase selects the cue once, not
		// on every frame.
		GB.IAPGained[2] = true;
		Host.Frame();
		Assert.Equal(2, GB.Options_Cue);
		Assert.Equal(new[] { false, false, true, false }, Lit(widget));

		Scenes.Click(buttons[0]);
		Host.Frame();
		Assert.Equal(0, GB.Options_Cue);
	}

	[Fact]
	public void AutoChalkIsForcedOffUntilBought()
	{
		SetCurrentValue widget = Start(SetCurrentValue.UITYPE.AutoChalk);
		// Scenes.Widget does not wire the toggle, so the handler is added here.
		widget.toggle.onChange.Add(new EventDelegate(widget.SetAutoChalk));
		Host.Frame();

		// Turning auto chalk on without purchase slot 1 forces the toggle straight back off and
		// opens the store.
		widget.toggle.value = true;
		Assert.False(widget.toggle.value);
		Assert.Equal("Auto Chalk", Scenes.Shown(FC));

		GB.IAPGained[1] = true;
		Host.Frame();
		Assert.True(widget.toggle.value);
		Assert.Equal(1, PlayerPrefs.GetInt("Options_AutoChalk"));

		widget.toggle.value = false;
		Assert.Equal(0, PlayerPrefs.GetInt("Options_AutoChalk"));
	}

	[Fact]
	public void EffectsVolumeShowsSavesAndPreviewsItsStep()
	{
		SetCurrentValue widget = Start(SetCurrentValue.UITYPE.FXVolume, 0, 11);
		widget.slider.onChange.Add(new EventDelegate(widget.SetFXVolume));
		Host.Frame();
		// A fresh boot shows full effects volume.
		Assert.Equal(1f, widget.slider.value);

		// 0.68 on an 11-step slider snaps to step 7. The label reads 70%, 70 is saved, and a
		// preview plays at volume 0.7.
		widget.slider.value = 0.68f;
		Assert.Equal("70%", widget.GetComponent<UILabel>().text);
		Assert.Equal(70, PlayerPrefs.GetInt("Options_SFX"));
		Assert.Equal("fx70", Host.Played.Last().clip.name);
		Assert.Equal(0.7f, Host.Played.Last().volume, 3);

		// At zero the label reads OFF and no preview plays, so the played count stays the same.
		int sounds = Host.Played.Count;
		widget.slider.value = 0f;
		Assert.Equal("OFF", widget.GetComponent<UILabel>().text);
		Assert.Equal(0, GB.Options_SFX);
		Assert.Equal(sounds, Host.Played.Count);
	}

	[Fact]
	public void MusicVolumeChangesTheMusicAtOnce()
	{
		SetCurrentValue widget = Start(SetCurrentValue.UITYPE.MusicVolume, 0, 11);
		widget.slider.onChange.Add(new EventDelegate(widget.SetMusicVolume));
		Host.Frame();

		// 0.5 is step 5 of 11. The music source volume changes to 0.5 right away, and 50 is saved.
		widget.slider.value = 0.5f;

		Assert.Equal("50%", widget.GetComponent<UILabel>().text);
		Assert.Equal(0.5f, GB.audioManager.musicSource.volume);
		Assert.Equal(50, PlayerPrefs.GetInt("Options_Music"));
	}

	[Fact]
	public void PracticeLevelsAboveThreeNeedTheFullGame()
	{
		SetCurrentValue widget = Start(SetCurrentValue.UITYPE.PracticeAILevel, 0, 9);
		widget.slider.onChange.Add(new EventDelegate(widget.SetPracticeAILevel));
		// Level 5 shows as 0.5 on the 9-step slider, so level = 1 + value × 8.
		GB.PracticeAILevel = 5;
		Host.Frame();
		Assert.Equal(0.5f, widget.slider.value);
		GB.IAPGained[0] = false;

		// 0.75 would be level 7. Without the full game (slot 0), the level is capped at 3 (slider
		// 0.25) and the store opens. The slider and root collider are also disabled.
		widget.slider.value = 0.75f;
		Assert.Equal(3, GB.PracticeAILevel);
		Assert.Equal("3", widget.GetComponent<UILabel>().text);
		Assert.Equal(0.25f, widget.slider.value);
		Assert.Equal("Full Game", Scenes.Shown(FC));
		Assert.False(widget.slider.enabled);
		Assert.False(widget.rootColliderToggle.collider.enabled);

		// After 1.5 s of run time the slider works again, and with the purchase 0.75 gives level
		// 7.
		Host.Run(1.5f);
		Assert.True(widget.slider.enabled);
		GB.IAPGained[0] = true;
		widget.slider.value = 0.75f;
		Assert.Equal(7, GB.PracticeAILevel);
	}

	[Fact]
	public void RedsAreSixTenOrFifteenAndOnlyTenWithoutTheFullGame()
	{
		SetCurrentValue widget = Start(SetCurrentValue.UITYPE.NumberOfReds, 0, 3);
		widget.slider.onChange.Add(new EventDelegate(widget.SetReds));
		Host.Frame();
		// A fresh boot sits at 1, the 15-reds end.
		Assert.Equal(1f, widget.slider.value);

		widget.slider.value = 0f;
		Assert.Equal(6, GB.PracticeNumReds);
		widget.slider.value = 0.5f;
		Assert.Equal(10, GB.PracticeNumReds);

		// Without the full game, 15 is refused: the count and slider stay at 10 (0.5) and the
		// store opens.
		GB.IAPGained[0] = false;
		widget.slider.value = 1f;
		Assert.Equal(10, GB.PracticeNumReds);
		Assert.Equal("10", widget.GetComponent<UILabel>().text);
		Assert.Equal(0.5f, widget.slider.value);
		Assert.Equal("Full Game", Scenes.Shown(FC));
	}

	[Fact]
	public void TheStoreListHasOneItemPerEnabledEntry()
	{
		// A local GB that hides the field; only the store object is built here.
		GlobalBase GB = Scenes.Boot();
		FrontEndInitialize store = null;
		Host.Build(() =>
		{
			store = Scenes.Add<FrontEndInitialize>("Store");
			store.StoreGrid = new GameObject("Grid").transform;
			store.StoreItemPrefab = Scenes.StoreItem(null).gameObject;
			store.StoreItemPrefab.SetActive(false);
		});
		Host.Frame();

		// The items are the grid's children, named by 1-based order and title. The prefab's own
		// name label stays empty.
		Transform[] items = store.StoreGrid.Cast<Transform>().ToArray();
		Assert.Equal(new[] { "1.Auto Chalk", "2.Graphite Cue", "3.Vintage Pro Cue", "4.Pro Guides", "5.Pro Stats", "6.Next Venue" }, items.Select(t => t.name));
		StoreItem cue = items[1].GetComponent<StoreItem>();
		Assert.Equal("GRAPHITECUE", cue.productID);
		Assert.Equal("Feel the power of Graphite", cue.descriptionLabel.text);
		// Each item's description label sits directly under the item.
		Assert.Same(items[1], cue.descriptionLabel.transform.parent);
		Assert.Equal(string.Empty, store.StoreItemPrefab.GetComponent<StoreItem>().nameLabel.text);
	}
}
