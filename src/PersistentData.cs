/*
 * Stores objects in the GlobalBase preference store by binary-serializing them and Base64-encoding
 * the bytes under the fixed keys "Engine", "Balls1AnimData", "Balls2AnimData" and "Rail", then
 * decodes them on load. Integer arrays are kept separately as '|'-joined text. Awake must run
 * before any save or load, since every method reads GB.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

public class PersistentData : MonoBehaviour {

	private GlobalBase GB;
	public int Count;
	public static BinaryFormatter bf = new BinaryFormatter();

	public PersistentData()
    {
	}

	/// <summary>
	/// Finds the object named "GlobalBase" and keeps this object alive across scene loads, so the
	/// saved data stays reachable after a scene change.
	/// </summary>
	void Awake() {
		GB = GameObject.Find("GlobalBase").GetComponent<GlobalBase>();
		Debug.Log("PersistentData - Awake()");
		DontDestroyOnLoad(transform.gameObject);
	}

	public void saveEngineData(object serializableObject)
	{
		MemoryStream ms = new MemoryStream();
		bf.Serialize(ms, serializableObject);
		var result = System.Convert.ToBase64String(ms.ToArray());
		GB.MyPrefs_SetString("Engine", result);
	}

	public object loadEngineData()
	{
		string stringObject = GB.MyPrefs_GetString("Engine", string.Empty);
		// An empty stored string means nothing was saved, so the caller gets null instead of a
		// deserialization error.
		if (stringObject == string.Empty)
			return null;		
		MemoryStream ms = new MemoryStream(System.Convert.FromBase64String(stringObject));
		return bf.Deserialize(ms);
	}	
	
	public object loadBallsAnimData1()
	{
		string stringObject = GB.MyPrefs_GetString("Balls1AnimData", string.Empty);
		if (stringObject == string.Empty)
			return null;		
		MemoryStream ms = new MemoryStream(System.Convert.FromBase64String(stringObject));
		return bf.Deserialize(ms);
	}
	
	public object loadBallsAnimData2()
	{
		string stringObject = GB.MyPrefs_GetString("Balls2AnimData", string.Empty);
		if (stringObject == string.Empty)
			return null;		
		MemoryStream ms = new MemoryStream(System.Convert.FromBase64String(stringObject));
		return bf.Deserialize(ms);
	}		
	
	public void saveBallsAnimData1(object serializableObject)
	{
		MemoryStream ms = new MemoryStream();
		bf.Serialize(ms, serializableObject);
		var result = System.Convert.ToBase64String(ms.ToArray());
		GB.MyPrefs_SetString("Balls1AnimData", result);
	}	
	
	public void saveBallsAnimData2(object serializableObject)
	{
		MemoryStream ms = new MemoryStream();
		bf.Serialize(ms, serializableObject);
		var result = System.Convert.ToBase64String(ms.ToArray());
		GB.MyPrefs_SetString("Balls2AnimData", result);
	}	
	
	public void saveRailData(object serializableObject)
	{
		MemoryStream ms = new MemoryStream();
		bf.Serialize(ms, serializableObject);
		var result = System.Convert.ToBase64String(ms.ToArray());
		GB.MyPrefs_SetString("Rail", result);
	}
	
	public object loadRailData()
	{
		string stringObject = GB.MyPrefs_GetString("Rail", string.Empty);
		if (stringObject == string.Empty)
			return null;		
		MemoryStream ms = new MemoryStream(System.Convert.FromBase64String(stringObject));
		return bf.Deserialize(ms);
	}	
	
	public int[] GetIntArray(string key) {
		if (GB.MyPrefs_HasKey(key)) {
			// For example, "3|14|7" splits into "3", "14" and "7", giving [3, 14, 7].
			string[] tmp = GB.MyPrefs_GetString(key).Split('|');
			if (tmp == null) {
				return new int[0];
			}
			if (tmp.Length < 1) {
				return new int[0];	
			}
			int[] values = new int[tmp.Length];
			for (int i = 0; i < tmp.Length; i++) {
				// An empty piece, as in "3||7", discards the whole array rather than returning
				// part of it. Non-numeric text makes Convert.ToInt32 throw.
				if (tmp[i].Length == 0) {
					return new int[0];	
				}
				values[i] = System.Convert.ToInt32(tmp[i]);
			}
			return values;
		} else {
			return new int[0];
		}
	}
	
	public bool SetIntArray(string key, params int[] intArray) {
	    // An empty array is never written and reports false.
	    if(intArray.Length==0) return false;
	    System.Text.StringBuilder tmp = new System.Text.StringBuilder();
	    // Separators go only between values, and the last value is appended after the loop, so [3,
	    // 14, 7] becomes "3|14|7" with no trailing '|'.
	    for(int i=0; i<intArray.Length-1; i++)
	    {
	        tmp.Append(intArray[i]);
	        tmp.Append("|");
	    }
	    tmp.Append(intArray[intArray.Length-1]);
	    try {
			GB.MyPrefs_SetString(key, tmp.ToString());
		} catch (System.Exception) {
			return false;
		}
	    return true;
	}
}
