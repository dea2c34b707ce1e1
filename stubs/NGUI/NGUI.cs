// Stand-in for NGUI, the outside UI library the game's scripts use: a small working replacement
// written from what the scripts call (widgets, labels, sliders, toggles, inputs, tweens), not
// NGUI's own code. Nothing is drawn; values, events and tweened transforms are real.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();

	readonly Callback callback;

	public EventDelegate(Callback callback) { this.callback = callback; }

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray()) d.callback();
	}
}

public class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	public class AnchorPoint
	{
		public int absolute;
	}

	public int width = 100;
	public int height = 100;
	public Pivot pivot = Pivot.Center;
	public Color color = Color.white;
	public AnchorPoint leftAnchor = new AnchorPoint();
	public AnchorPoint rightAnchor = new AnchorPoint();
	public AnchorPoint topAnchor = new AnchorPoint();
	public AnchorPoint bottomAnchor = new AnchorPoint();

	public float alpha { get { return color.a; } set { color.a = value; } }
	public Transform cachedTransform { get { return transform; } }
	public Vector2 localSize { get { return new Vector2(width, height); } }

	// Where the pivot sits in the widget: 0 left or bottom, 0.5 centre, 1 right or top.
	public Vector2 pivotOffset
	{
		get
		{
			int p = (int)pivot;
			return new Vector2((p % 3) * 0.5f, 1f - (p / 3) * 0.5f);
		}
	}
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UISprite : UIWidget { }

public class UIButton : MonoBehaviour { }

public class UIPanel : MonoBehaviour
{
	public int refreshCount;

	public void Refresh() { refreshCount++; }
}

public class UIScrollView : MonoBehaviour
{
	public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;

	public UIPanel panel { get { return GetComponent<UIPanel>(); } }
}

public class UIProgressBar : MonoBehaviour
{
	public static UIProgressBar current;

	public int numberOfSteps;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	float amount;

	// Clamped to 0..1 and snapped to the steps; a change is told to the listeners.
	public float value
	{
		get { return amount; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (numberOfSteps > 1) v = Mathf.Round(v * (numberOfSteps - 1)) / (numberOfSteps - 1);
			if (v == amount) return;
			amount = v;
			UIProgressBar previous = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = previous;
		}
	}
}

public class UISlider : UIProgressBar { }

public class UIToggle : MonoBehaviour
{
	public static UIToggle current;

	public List<EventDelegate> onChange = new List<EventDelegate>();
	bool state;

	public bool value
	{
		get { return state; }
		set
		{
			if (value == state) return;
			state = value;
			Notify();
		}
	}

	// The toggle tells its listeners its first state when it starts.
	void Start() { Notify(); }

	void Notify()
	{
		UIToggle previous = current;
		current = this;
		EventDelegate.Execute(onChange);
		current = previous;
	}
}

// Setting value from code tells nobody; typing (Host.Type) tells onChange.
public class UIInput : MonoBehaviour
{
	public static UIInput current;

	public string value = string.Empty;
	public List<EventDelegate> onChange = new List<EventDelegate>();
}

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public Style style = Style.Once;
	public float duration = 1f;
	public float tweenFactor;
	int direction = 1;

	public void PlayForward() { Play(1); }
	public void PlayReverse() { Play(-1); }

	// Plays back from where it is: backwards once it has moved forward, else forwards.
	public void Toggle() { Play(tweenFactor > 0f ? -1 : 1); }

	void Play(int dir)
	{
		direction = dir;
		enabled = true;
	}

	void Update()
	{
		float f = tweenFactor + direction * Time.deltaTime / duration;
		if (style == Style.Once && (f >= 1f || f <= 0f))
		{
			f = Mathf.Clamp01(f);
			enabled = false;
		}
		else if (style == Style.Loop && f > 1f) f -= 1f;
		else if (style == Style.PingPong && (f > 1f || f < 0f))
		{
			direction = -direction;
			f = Mathf.Clamp01(f);
		}
		tweenFactor = f;
		OnUpdate(f);
	}

	protected abstract void OnUpdate(float factor);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void OnUpdate(float factor) { transform.localPosition = Vector3.Lerp(from, to, factor); }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;

	protected override void OnUpdate(float factor) { transform.localScale = Vector3.Lerp(from, to, factor); }
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;

	protected override void OnUpdate(float factor)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget) widget.alpha = Mathf.Lerp(from, to, factor);
	}
}

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject child = (GameObject)Object.Instantiate(prefab);
		child.transform.parent = parent.transform;
		child.transform.localPosition = Vector3.zero;
		child.transform.localRotation = Quaternion.identity;
		child.transform.localScale = Vector3.one;
		child.layer = parent.layer;
		return child;
	}
}
