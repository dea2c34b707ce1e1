using UnityEngine;
using Ubiquity;

public class VenueSelectID : MonoBehaviour
{

    /// <summary>
    /// venueID selects the venue; venueSceneName names the locked scene.
    /// </summary>
    public int venueID;            // the ID of venue this button corresponds to in GlobalBase.cs
    public string venueSceneName;  // the Scene Name corresponding to the locked version of the venue this button corresponds to 

}
