/*
 * Pauses and resumes a traffic car's hoMove path by its distance from the object named CamLookAt,
 * and stops it for good when it is hit. Beyond 50 units the car is parked and only watched for
 * coming back within range. Inside that range it pauses under 10 units and resumes above 10 while
 * the game is active.
 */
using UnityEngine;

public class CarAIMovementController : MonoBehaviour {
    public bool _isCollision = false;

    //OtherData Mebers
    float dis;
    Transform _lookAtTransform;

    //Behaviour Members ...
    bool _isAnimating = true;
    bool _isPause = true;

    // Use this for initialization
    void Start()
    {
        // The CamLookAt object must exist when Start runs, or this line throws.
        _lookAtTransform = GameObject.Find("CamLookAt").transform;
    }
    // Update is called once per frame
    void Update()
    {
       // After a hit, Update does nothing more, so the car stays stopped.
       if(_isCollision)
          return;
        dis = Vector3.Distance(transform.position, _lookAtTransform.position);

        if (!_isAnimating)
        {
            // For example, a car parked at 60 units that comes to 30 units resumes and goes back
            // to distance checks.
            if (dis < 50f)
            {
                _isPause = false;
                resumeMovement();
                _isAnimating = true;
            }
        }
        else
        {
            // _isPause starts true, so a car first seen between 10 and 50 units resumes on its
            // first frame.
            if (dis < 10f && !_isPause && GameplayManager.Instance.mGameContoller == eGAME_CONTROLLER.Character)
            {
                _isPause = true;
                
                PauseMovement();
            }
            if (dis > 10f && _isPause && GameplayManager.Instance.mGameContoller == eGAME_CONTROLLER.Character)
            {
                _isPause = false;
                resumeMovement();
            }
            if (dis > 50f)
            {
                PauseMovement();
                _isAnimating = false;
            }
        }
    }

    //for enabling the hoMove
    public void EnableMovement()
    {
        if (GetComponent<hoMove>())
        {
            GetComponent<hoMove>().StartMove();
        }
        if(GetComponent<iTween>())
        {
            GetComponent<iTween>().enabled = true;
        }
    }
    public void DisableMovement()
    {
        if (GetComponent<hoMove>())
        {
            GetComponent<hoMove>().Stop();
        }
        if(GetComponent<iTween>())
        {
            GetComponent<iTween>().enabled = false;
            // Unlike PauseMovement, the iTween component is removed, not just disabled.
            Destroy(GetComponent<iTween>());
        }
    }
    public void PauseMovement()
    {
        if (GetComponent<hoMove>())
        {
            GetComponent<hoMove>().Pause();
        }
        if(GetComponent<iTween>())
        {
            GetComponent<iTween>().enabled = false;
           
        }
    }
    public void resumeMovement()
    {
        if(GetComponent<hoMove>())
        {
            GetComponent<hoMove>().Resume();
        }
        if(GetComponent<iTween>())
        {
            GetComponent<iTween>().enabled = true;
        }
    }
    public void OnCarhit()
    {
        // The flag is set first, so Update stops handling this car from the next frame.
        _isCollision = true;
        GameplayManager.Instance.ScoringForCarAndHumanHit(true);
        DisableMovement();
    }
    void deleteHumoid()
    {
        Destroy(this.gameObject);
    }
}
