using UnityEngine;

/// <summary>
/// Front end controller; opens the store popup on one of GlobalBase's store items.
/// </summary>
public class FrontEndControl : MonoBehaviour
{
	public InfoPopup storePopup;

	public void STOREPOPUP(int item)
	{
		GlobalBase GB = GameObject.Find("GlobalBase").GetComponent<GlobalBase>();
		GlobalBase.IAP iap = GB._IAPData[item];
		storePopup.gameObject.SetActive(true);
		storePopup.GetComponentInChildren<StoreItem>().Init(iap.SortID, iap.Footnote, item, iap.Name, iap.Description, item, false, iap.ProductID, string.Empty, iap.LongDescription, iap.Prerequisite, false);
		storePopup.InitPopup();
	}
}
