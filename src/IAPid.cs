/*
 * Attaches a product ID string to a GameObject.
 */
using UnityEngine;

public class IAPid : MonoBehaviour
{
	public string productID;
}
