/*
 * Builds the store list when the scene starts. It finds the GlobalBase object, walks its first
 * appcount entries of _IAPData and adds one StoreItem prefab instance under StoreGrid for each
 * enabled entry.
 */
using UnityEngine;

public class FrontEndInitialize : MonoBehaviour
{
	public bool debug;

	public Transform StoreGrid;

	public GameObject StoreItemPrefab;

	private float timer;

	public TextAsset jsonData;

	private GlobalBase GB;

	private void Start()
	{
		GB = GameObject.Find("GlobalBase").GetComponent<GlobalBase>();
		CreateItems();
	}

	private void Log(string s)
	{
		if (debug)
		{
			Debug.Log(s);
		}
	}

	private void CreateItems()
	{
		// GB.appcount bounds the loop, so _IAPData needs at least appcount entries or indexing
		// throws. Disabled entries are skipped without a gap in the grid.
		for (int i = 0; i < GB.appcount; i++)
		{
			if (GB._IAPData[i].enabled)
			{
				GameObject item = NGUITools.AddChild(StoreGrid.gameObject, StoreItemPrefab);
				item.SetActive(true);
				// Names take the form SortID.Name, for example 3.Coins.
				item.name = GB._IAPData[i].SortID + "." + GB._IAPData[i].Name;
				StoreItem storeItem = item.GetComponent<StoreItem>();
				storeItem.Init(GB._IAPData[i].SortID, GB._IAPData[i].Footnote, i, GB._IAPData[i].Name, GB._IAPData[i].Description, i, false, GB._IAPData[i].ProductID, string.Empty, GB._IAPData[i].LongDescription, GB._IAPData[i].Prerequisite, false);
			}
		}
	}
}
