/*
 * Exposes a single float, bias, for setting in the inspector.
 */
using UnityEngine;

public class mipmapbias : MonoBehaviour
{


    public float bias;

}
