using UnityEngine;

/// <summary>
/// Places the ad banner widget for the device and records whether it should show.
/// </summary>
public class iAdsManager : MonoBehaviour
{

	bool On = false;
	bool Loaded = false;
	public UIWidget bannerWidget;
	float deviceSpecificWidgetHeight;
	public PlatformManager platformManager;
    private GlobalBase GB;

	// Use this for initialization
	void Start()
    {
        GB = GameObject.Find("GlobalBase").GetComponent<GlobalBase>();
		platformManager = GameObject.Find("__PlatformManager").GetComponent<PlatformManager>();

		// Adjust placement of widget depending on device size - Portrait Resolutions Only
		if(platformManager.deviceType == DeviceType.Tablet && platformManager.resolution == 1)
			deviceSpecificWidgetHeight = 0.5f; // This one is portrait iPad
		else
			deviceSpecificWidgetHeight = 1;

        // Paid builds push the banner anchor two units below the bottom edge.
        if (!GB.FREEVERSION)
            bannerWidget.bottomAnchor.absolute = -2;

    }

	void OnBannerClicked()
	{
		Log("Clicked!\n");
	}

	void OnBannerLoaded()
	{
    }

	
	public void SetVisable(bool vis)
	{
		On = vis;

	}

	void Log(object s)
	{
		Debug.Log(s);
	}

}
