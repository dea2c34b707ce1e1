using UnityEngine;

/// <summary>
/// The kinds of device that PlatformManager.deviceType holds.
/// </summary>
public static class DeviceType
{
	public const int Phone = 1;
	public const int Tablet = 2;
}

/// <summary>
/// Works out the kind of device and the screen's orientation from the screen size.
/// </summary>
public class PlatformManager : MonoBehaviour
{
	public int deviceType;
	// 1 is a portrait screen, 0 a landscape one.
	public int resolution;

	void Awake()
	{
		float longSide = Mathf.Max(Screen.width, Screen.height);
		float shortSide = Mathf.Min(Screen.width, Screen.height);
		// Tablets are near 4:3; phones are longer.
		deviceType = (longSide / shortSide < 1.5f) ? DeviceType.Tablet : DeviceType.Phone;
		resolution = (Screen.height > Screen.width) ? 1 : 0;
	}
}
