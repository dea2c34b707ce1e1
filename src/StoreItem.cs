using UnityEngine;

/// <summary>
/// One entry of the store: shows the item's texts and keeps its product id.
/// </summary>
public class StoreItem : MonoBehaviour
{
	public UILabel nameLabel;
	public UILabel descriptionLabel;
	public UILabel longDescriptionLabel;
	public UILabel footnoteLabel;
	public int sortID;
	public string productID;

	public void Init(int sortID, string footnote, int priceTier, string name, string description, int saleTier, bool onSale, string productID, string saleProductID, string longDescription, string prerequisite, bool purchased)
	{
		this.sortID = sortID;
		this.productID = productID;
		nameLabel.text = name;
		descriptionLabel.text = description;
		longDescriptionLabel.text = longDescription;
		footnoteLabel.text = footnote;
	}
}
