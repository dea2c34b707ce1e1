/*
 * Drives a pulsing button highlight. On shows the ping and loops its alpha and scale tweens and
 * the button's scale tween. Off hides the ping and switches all three tweens from looping to a
 * single pass.
 */
using UnityEngine;

public class TrophyButton : MonoBehaviour
{

    public GameObject ping;
    public TweenAlpha pingAlpha;
    public TweenScale pingScale;
    public TweenScale btnScale;
    public bool testOn;
    public bool testOff;

	// Update is called once per frame
	void Update ()
    {
        // Each test flag fires On or Off once from the inspector and is then cleared.
        if (testOn)
        {
            On();
            testOn = false;
        }

        if (testOff)
        {
            Off();
            testOff = false;
        }
	}

    public void On()
    {
        ping.SetActive(true);
        pingAlpha.enabled = true;
        pingScale.enabled = true;
        btnScale.enabled = true; 

        pingAlpha.style = UITweener.Style.Loop;
        pingScale.style = UITweener.Style.Loop;
        btnScale.style = UITweener.Style.Loop;

        pingAlpha.PlayForward();
        pingScale.PlayForward();
        btnScale.PlayForward();
    }

    public void Off()
    {
        pingAlpha.style = UITweener.Style.Once;
        pingScale.style = UITweener.Style.Once;
        btnScale.style = UITweener.Style.Once;

        ping.SetActive(false);

    }

}
