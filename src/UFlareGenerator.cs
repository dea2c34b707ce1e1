/*
 * Works as an inspector button, also in edit mode. While Generate is set, Update finds every
 * ProFlare in the scene and instantiates a light prefab at each one's position, parented under
 * this object: lightB for flares named "IS3_CoboltFlare", lightA for the rest. Generate is cleared
 * at the end of each Update, so setting it once gives one pass.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UFlareGenerator : MonoBehaviour
{

    public bool Generate;

    public GameObject lightA;
    public GameObject lightB;

    public string foo;

    public GameObject cam;

    public int p;

    void Awake()
    {
        cam.SetActive(false);
    }
    // Update is called once per frame
    void Update ()
    {
        if (Generate)
        {

            ProFlare[] flares = (ProFlare[])GameObject.FindObjectsOfType(typeof(ProFlare));

            foreach (ProFlare flare in flares)
            {
                // p counts flares across all passes and is never reset.
                p++;
                if (flare.gameObject.name == "IS3_CoboltFlare")
                {
                    foo = "cobalt";
                    GameObject g = Instantiate(lightB, flare.gameObject.transform.position,
                            Quaternion.identity) as GameObject;
                    g.transform.parent = transform;
                }
                else
                {
                    GameObject g = Instantiate(lightA, flare.gameObject.transform.position,
                            Quaternion.identity) as GameObject;
                    g.transform.parent = transform;
                }
                

            }
        }
        Generate = false;


    }
}
