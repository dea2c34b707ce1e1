/*
 * Runs a 3D trophy showcase. A camera rig enters and leaves by a position tween, spins on its own
 * and can be dragged sideways, and tapping a trophy fills the title and description labels and
 * shows a cameo. cameraMode is 1 on entry, 2 for input after ToggleInputs, 3 on leaving and 0
 * after ToggleInputs again. cameraMoving pauses Update's mode handling until ToggleInputs clears
 * it. Each trophy's earned flag decides both whether its model is visible and which cameo a tap
 * shows.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TrophyRoom : MonoBehaviour
{

    // vars all over the place
    public Transform cameraPosRoot;
    public Transform cameraRotRoot;
    /// <summary>
    /// Degrees of yaw per pixel of horizontal mouse movement; a 20 px move in one frame gives
    /// targetRot 2.
    /// </summary>
    float rotateSpeed = 0.1f;
    public spin cameraRootSpin;
    public Camera trophyCamera;
    public LayerMask UILayer;
    public GameObject placeholderCameo;
    int screenHeight;
    public List<UserTrophy> trophies;
    public UILabel title, description;
    public int cameraMode = 0; // 1 = intro, 2 = mouseaction, 3 = outro
    Renderer[] children;
    public TweenPosition tweenPos;
    bool canInput = false;
    public bool cameraMoving = false;

    // just because its awkward.
    bool handlingUI = false;

    // dragging variables
    Vector3 mouseDelta;
    Vector3 mouseLastPos;
    public float targetRot;
    public bool dragging;
    public float dragSpeed;
    public float targetRotLerp;

    UserTrophy currentSelection;

    // Use this for initialization
    void Start()
    {
        screenHeight = Screen.height;
        cameraRootSpin.enabled = false;
    }

    /// <summary>
    /// Only renderers are switched and the prefab stays active, so its colliders can still be
    /// tapped whether or not the trophy is earned.
    /// </summary>
    void SetVisibility(int i, bool c)
    {
        // enabled/disable renderings of all children transforms

        if (c)
        {
            children = trophies[i].prefab.GetComponentsInChildren<Renderer>();
            foreach (Renderer child in children)
                child.enabled = true;

            trophies[i].placeholder.SetActive(false);

        }
        else
        {
            children = trophies[i].prefab.GetComponentsInChildren<Renderer>();
            foreach (Renderer child in children)
                child.enabled = false;

            trophies[i].placeholder.SetActive(true);
        }
    }
    public void TrophyEarned(int i, bool c)
    {
        trophies[i].earned = c;
        SetVisibility(i, c);
    }
    public void TrophyEarned(int i, bool c, string t, string d)
    {
        trophies[i].earned = c;
        trophies[i].title = t;
        trophies[i].description = d;
        SetVisibility(i, c);
    }

    /// <summary>
    /// Resets the rig to zero rotation and turns on auto-spin before toggling the position tween.
    /// </summary>
    public void EnterRoom()
    {
        // this sets cameraMode = 1
        cameraMode = 1;
        cameraRotRoot.eulerAngles = Vector3.zero;
        cameraRootSpin.enabled = true;
        tweenPos.Toggle();
    }

    /// <summary>
    /// Clears any shown cameo and stops auto-spin; mode 3 then waits for ToggleInputs.
    /// </summary>
    public void LeaveRoom()
    {
        HideSelected();
        cameraMode = 3;
        cameraRootSpin.enabled = false;
        tweenPos.Toggle();
    }

    IEnumerator MoveCamera(int i)
    {
        yield return new WaitForSeconds(1);
        cameraMode = i;

    }

    /// <summary>
    /// Moves mode 1 to 2 and any other mode to 0, then clears cameraMoving so Update acts on the
    /// new mode.
    /// </summary>
    public void ToggleInputs()
    {
        if (cameraMode == 1)
        {
            cameraMode = 2;
        }
        else
            cameraMode = 0;

        cameraMoving = false;
    }
    void Update()
    {
        if (!cameraMoving)
        {
            // Modes 1 and 3 only set cameraMoving, which idles Update until ToggleInputs runs.
            if (cameraMode == 1)
            {
                // intro spin

                cameraMoving = true;
            }

            if (cameraMode == 2)
            {
                // input 

                if (!dragging)
                    CheckForInputs();

                ReadInputs();
            }
            if (cameraMode == 3)
            {
                // return to position
                cameraMoving = true;
            }
        }
    }

    void ReadInputs()
    {
        // On release the last per-frame drag becomes the auto-spin rate, negated and scaled by 10.
        // A final targetRot of 2 gives rate -20, which spin applies as degrees per second.
        if (Input.GetMouseButtonUp(0))
        {
            dragging = false;
            cameraRootSpin.rate = -targetRot * 10;
            targetRot = 0;
            return;
        }

        // This is a shim for overriding the rotation of the camera when on a unity-based UI element
        // Could not find a way to detect if the mouse was over a Unity UI element for some reason.
        if (handlingUI && !Input.GetMouseButton(0) && !Input.GetMouseButton(1))
        {
            handlingUI = false;
        }
        if (!handlingUI)
        {
            if (Input.GetMouseButtonDown(0))
            {
                // Pressing while no drag is pending halts the auto-spin.
                if (targetRot == 0)
                    cameraRootSpin.rate = 0;
                mouseLastPos = Input.mousePosition;
            }

            if (Input.GetMouseButton(0))
            {
                mouseDelta = Input.mousePosition - mouseLastPos;
                targetRot = mouseDelta.x * rotateSpeed;
                mouseLastPos = Input.mousePosition;
            }
            else
            {
                targetRot = 0;
            }
        }

        // Eases the applied yaw toward targetRot at a speed set by dragSpeed, so rotation coasts
        // briefly after the mouse stops.
        targetRotLerp = Mathf.Lerp(targetRotLerp, targetRot, Time.deltaTime*dragSpeed);
        cameraRotRoot.Rotate(new Vector3(0, targetRotLerp, 0));
        // Any movement marks a drag, so a release after dragging either way is not taken as a tap.
        if (targetRot != 0)
        {
            dragging = true;
        }



    }

    void HideSelected()
    {
        if (currentSelection != null)
        {
            Debug.Log("Hiding " + currentSelection.cameo.name);
            currentSelection.cameo.SetActive(false);
            placeholderCameo.SetActive(false);
        }
    }

    /// <summary>
    /// Only a release without a drag counts as a tap, and the ray uses UILayer as its mask.
    /// </summary>
    void CheckForInputs()
    {
        if (Input.GetMouseButtonUp(0) && !dragging)
        {
            Vector3 mousePos = Input.mousePosition;
            Ray r = trophyCamera.ScreenPointToRay(mousePos);
            RaycastHit hit;
            if (Physics.Raycast(r.origin, r.direction, out hit, float.PositiveInfinity, UILayer))
            {
                if (hit.collider.tag == "scenery")
                    return;

                foreach (UserTrophy trophy in trophies)
                {
                    // A trophy matches only when the hit collider sits on its prefab object
                    // itself. Unearned trophies show the shared placeholder cameo instead of their
                    // own.
                    if (trophy.prefab == hit.collider.gameObject)
                    {
                        HideSelected();
                        title.text = trophy.title;
                        description.text = trophy.description;
                        if (trophy.earned)
                        {
                            trophy.cameo.SetActive(true);
                        }
                        else
                        {
                            placeholderCameo.SetActive(true);
                        }

                        currentSelection = trophy;

                        return;
                    }
                }
            }
        }
    }

    [System.Serializable]
    public class UserTrophy
    {
        public bool earned;
        public string title;
        public string description;
        public GameObject prefab;
        public GameObject cameo;
        public Collider collision;
        public GameObject placeholder;
    }



}
