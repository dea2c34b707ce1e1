using UnityEngine;

/// <summary>
/// The crowd: shows or hides it, runs the members' idle tweens, and makes members clap.
/// </summary>
public class AudienceManager : MonoBehaviour
{
	public GameObject audience;
	public UITweener[] memberTweens;
	public UITweener[] clapTweens;
	bool scriptsEnabled = true;

	public void AudienceScriptsEnable()
	{
		SetScripts(true);
	}

	public void AudienceScriptsDisable()
	{
		SetScripts(false);
	}

	public void ToggleAudienceScripts()
	{
		SetScripts(!scriptsEnabled);
	}

	void SetScripts(bool state)
	{
		scriptsEnabled = state;
		foreach (UITweener tween in memberTweens)
		{
			tween.enabled = state;
		}
	}

	public void ToggleAudience()
	{
		audience.SetActive(!audience.activeSelf);
	}

	// The first n members clap once.
	public void Clap(int n)
	{
		for (int i = 0; i < Mathf.Min(n, clapTweens.Length); i++)
		{
			clapTweens[i].tweenFactor = 0f;
			clapTweens[i].PlayForward();
		}
	}
}
