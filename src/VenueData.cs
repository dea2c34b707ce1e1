/*
 * Holds inspector references to one venue's flare camera, flare setups, audience, venue model and
 * table.
 */
using UnityEngine;

public class VenueData : MonoBehaviour
{
    public Camera flareCamera;
    public GameObject unityFlares;
    public ProFlareBatch proFlareBatch;
    public GameObject flares;
    public GameObject audience;
    public GameObject audienceManager;
    public GameObject venue;
    public GameObject table;

}
