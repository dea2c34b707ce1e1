// Builds the scenes the tests need on the stand-in host, the way the engine would load them.
using System;
using System.Runtime.InteropServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Scenes
{
	[DllImport("Engine")]
	public static extern int ENGINE_GetAudioSampleLength(int index);

	// A fresh game booted into the front end; returns its GlobalBase.
	public static GlobalBase Boot()
	{
		Host.Reset();
		return Reboot();
	}

	// Starts the game again with what it saved.
	public static GlobalBase Reboot()
	{
		Host.Restart();
		BootScene.Register();
		Host.LoadScene(0);
		Host.Run(1.1f);
		return GameObject.Find("GlobalBase").GetComponent<GlobalBase>();
	}

	public static T Add<T>(string name, Transform parent = null) where T : Component
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		return go.AddComponent<T>();
	}

	public static void RunUntil(Func<bool> done)
	{
		for (int i = 0; i < 500 && !done(); i++)
		{
			Host.Frame();
			System.Threading.Thread.Sleep(2);
		}
	}

	// A store entry with its labels, as the store prefab and the store popup hold it.
	public static StoreItem StoreItem(Transform parent)
	{
		StoreItem item = Add<StoreItem>("StoreItem", parent);
		item.nameLabel = Add<UILabel>("Name", item.transform);
		item.descriptionLabel = Add<UILabel>("Description", item.transform);
		item.longDescriptionLabel = Add<UILabel>("LongDescription", item.transform);
		item.footnoteLabel = Add<UILabel>("Footnote", item.transform);
		return item;
	}

	// A popup's tweens, stopped until the popup plays them.
	public static T Popup<T>(string name) where T : Component
	{
		T popup = Add<T>(name);
		TweenAlpha alpha = popup.gameObject.AddComponent<TweenAlpha>();
		TweenPosition panel = popup.gameObject.AddComponent<TweenPosition>();
		alpha.enabled = panel.enabled = false;
		alpha.duration = panel.duration = 0.5f;
		panel.from = new Vector3(0f, -800f, 0f);
		typeof(T).GetField("backgroundAlpha").SetValue(popup, alpha);
		typeof(T).GetField("popupPanel").SetValue(popup, panel);
		return popup;
	}

	// The front end's controller (or the venue's top level) with its store popup, closed.
	public static T StoreController<T>(string name) where T : FrontEndControl
	{
		T control = Add<T>(name);
		control.storePopup = Popup<InfoPopup>("StorePopup");
		StoreItem(control.storePopup.transform);
		control.storePopup.gameObject.SetActive(false);
		return control;
	}

	// An options widget of SetCurrentValue with its label, on/off sprites, slider and toggle.
	public static SetCurrentValue Widget(SetCurrentValue.UITYPE type, int buttonCount = 0)
	{
		SetCurrentValue widget = Add<UILabel>(type.ToString()).gameObject.AddComponent<SetCurrentValue>();
		widget.GlobalType = type;
		widget.buttons = new SetCurrentValue.BUTTON[buttonCount];
		for (int i = 0; i < buttonCount; i++)
		{
			widget.buttons[i] = new SetCurrentValue.BUTTON();
			widget.buttons[i].onSprite = new GameObject("On" + i);
			widget.buttons[i].offSprite = new GameObject("Off" + i);
		}
		widget.slider = Add<UISlider>("Slider", widget.transform);
		widget.slider.gameObject.AddComponent<BoxCollider>();
		widget.toggle = Add<UIToggle>("Toggle", widget.transform);
		widget.rootColliderToggle = Add<ToggleColliders>("Root");
		widget.rootColliderToggle.gameObject.AddComponent<BoxCollider>();
		return widget;
	}

	// One button a handler, each delivering its clicks through onChange as NGUI does.
	public static UIToggle[] Buttons(params EventDelegate.Callback[] handlers)
	{
		UIToggle[] buttons = new UIToggle[handlers.Length];
		for (int i = 0; i < handlers.Length; i++)
		{
			buttons[i] = Add<UIToggle>("Button" + i);
			buttons[i].onChange.Add(new EventDelegate(handlers[i]));
		}
		return buttons;
	}

	public static void Click(UIToggle button)
	{
		button.value = !button.value;
	}

	public static string Shown(FrontEndControl control)
	{
		return control.storePopup.gameObject.activeSelf ? control.storePopup.GetComponentInChildren<StoreItem>().nameLabel.text : null;
	}
}
