using UnityEngine;

[AddComponentMenu("Camera-Control/Smooth Follow CSharp")]
public class SmooothCamera : MonoBehaviour
{

	GameObject PlayerCroc;
	public  Transform PlayerPos;
	string selectedCroc;
	public GameObject croc1;
	public GameObject croc2;
	public GameObject croc3;
	public GameObject croc4;
	public GameObject croc5;

	bool isSideView;
	void Start()
	{
		
	}
	public Transform target;
	public Transform target2;
	public Transform CarAngle;
	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;

	void LateUpdate ()
	{
		if (!target&&GameObject.Find ("CamLookAt"))
			target = GameObject.Find ("CamLookAt").transform;
		if (!target2&&GameObject.Find ("Target2"))
			target2 = GameObject.Find ("Target2").transform;
		if (!CarAngle&&GameObject.Find ("carAngle"))
			CarAngle = GameObject.Find ("carAngle").transform;
		// Early out if we don't have a target
		if (!target)
			return;
		isSideView = !GlobalVariables.g_bIsMoveBack;

		// Calculate the current rotation angles
		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;

		float currentRotationAngle =transform.eulerAngles.y;
		float currentHeight = transform.position.y;

		if (GameplayManager.Instance.mGameContoller == eGAME_CONTROLLER.Character ) {
			
			if (!isSideView) {
				transform.position = target.position;
				transform.position = Vector3.Lerp (transform.position, target.position, Time.deltaTime * 5);
			} else {
				transform.position = target.position;
				transform.position = Vector3.Lerp (transform.position, target2.position, Time.deltaTime * 5);
			}
		} else {
			
			transform.position = target.position;
			transform.position = Vector3.Lerp (transform.position, CarAngle.position, Time.deltaTime * 5);
		}

		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);

		// Convert the angle into a rotation
		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);

		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position -= currentRotation * Vector3.forward * distance;

		// Set the height of the camera
		transform.position = new Vector3 (transform.position.x, currentHeight, transform.position.z);

		// Always look at the target
		transform.LookAt (target);
	}

}
