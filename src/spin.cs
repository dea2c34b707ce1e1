/*
 * Rotates this object about axis around a pivot at rate degrees per second. Start finds the pivot
 * by GameObject name, falling back to the object itself. Any set local flag replaces axis with
 * that local direction, and if several are set, front wins over right, and right over up.
 */
using UnityEngine;

public class spin : MonoBehaviour
{

    public string target;
    Transform t;
    public Vector3 axis = Vector3.up;
    public float rate;
    public Transform me;

    public bool localUp;
    public bool localRight;
    public bool localFront;

    // Use this for initialization
    void Start()
    {
        me = transform;

        if (target != string.Empty && GameObject.Find(target))
        {
            t = GameObject.Find(target).transform;

        }
        else
        {
            t = this.transform;
        }

        if (localUp)
        {
            axis = me.up;
        }
        if(localRight)
        {
            axis = me.right;
        }
        if (localFront)
        {
            axis = me.forward;
        }

    }

    // Update is called once per frame
    void Update()
    {
        if (me && t)
        {
            me.RotateAround(t.position, axis, Time.deltaTime * rate);
        }
    }
}
