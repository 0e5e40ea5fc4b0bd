/*
 * Pauses an object's animation while it is more than 40 units from the camera target, and hands
 * its bodies to physics on collision. Once EnableRagdoll sets the collision flag, Update stops
 * toggling, because nothing here clears that flag.
 */
using UnityEngine;

public class RagdollController : MonoBehaviour
{
    bool _bISCollision;
    GameObject LookAtObj;
    bool b_ISAniamting = true;

    void Start()
    {
        disableRagdoll();
        LookAtObj = GameObject.Find("CamLookAt");
    }

    public void disableRagdoll()
    {
        // GetComponentsInChildren also returns this object's own Rigidbody, so the root is frozen
        // as well.
        Rigidbody[] rigidbodies = GetComponentsInChildren<Rigidbody>();
        foreach(Rigidbody _rigidbody in rigidbodies)
        {
            _rigidbody.isKinematic = true;
        }
    }

    public void EnableRagdoll()
    {
        _bISCollision = true;
        disableMovement();
        Rigidbody[] rigidbodies = GetComponentsInChildren<Rigidbody>();
        foreach(Rigidbody _rigidbody in rigidbodies)
        {
            _rigidbody.isKinematic = false;
        }
    }

    void disableMovement()
    {
        // Assumes an Animator on this object; the iMove and iTween components are optional and are
        // only toggled when present.
        GetComponent<Animator>().enabled = false;
        if(GetComponent<iMove>())
            GetComponent<iMove>().enabled = false;

        if(GetComponent<iTween>())
            GetComponent<iTween>().enabled = false;
    }

    void enableMovement()
    {
        GetComponent<Animator>().enabled = true;
        if(GetComponent<iMove>())
            GetComponent<iMove>().enabled = true;

        if(GetComponent<iTween>())
            GetComponent<iTween>().enabled = true;
    }

    void Update()
    {
        if(_bISCollision || LookAtObj == null)
            return;

        float distance = Vector3.Distance(LookAtObj.transform.position, this.transform.position);

        // Example: an animating object at 45 units has movement turned off, a paused one at 30
        // units has it turned back on, and exactly 40 changes nothing.
        if(!b_ISAniamting && distance < 40.0f)
        {
            enableMovement();
            b_ISAniamting = true;
        }
        else if(b_ISAniamting && distance > 40.0f)
        {
            b_ISAniamting = false;
            disableMovement();
        }
    }
}
