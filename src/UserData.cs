using UnityEngine;

public class UserData : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Plain data holders with no behaviour of their own.
    /// </summary>
    public class SaveData
    {
        public string[] ProductID;
    }

    public class IAPData
    {
        public string ProductID;
        /// <summary>
        /// Empty when the product has no sale counterpart.
        /// </summary>
        public string SaleProductID; // what this product reduces to, if on sale
        public string Name;
        public string Description;
        public int PriceTier;
        public int SaleTier;
        public bool OnSale;
        public bool Footnote;
        public string Prerequisite;
    }
}
