/*
 * Sits on the car and on the bike. While GameplayManager's controller is this vehicle, Update
 * steers it from the on-screen stick: Horizontal turns it and Vertical sets its Rigidbody velocity
 * along its forward, so the body carries it and CarCollisionHandler can push what it hits by that
 * velocity. Instance is the last vehicle to wake.
 */
using UnityEngine;

public class CarUserControl : MonoBehaviour
{
	public static CarUserControl Instance;

	/// <summary>
	/// Where the goat sits while it drives.
	/// </summary>
	public Transform GoatSitPos;

	public float mf_Speed = 15.0f;
	public float mf_TurnSpeed = 60.0f;

	void Awake()
	{
		Instance = this;
	}

	public void SetRigidBodyForCar(bool isKinematic)
	{
		rigidbody.isKinematic = isKinematic;
	}

	void Update()
	{
		eGAME_CONTROLLER mController = (gameObject == GameplayManager.Instance.mg_Car) ? eGAME_CONTROLLER.Car : eGAME_CONTROLLER.Bike;
		if(GameplayManager.Instance.mGameContoller != mController)
		{
			return;
		}
		float v = CrossPlatformInput.GetAxis("Vertical");
		float h = CrossPlatformInput.GetAxis("Horizontal");
		transform.Rotate(0 , h * mf_TurnSpeed * Time.deltaTime , 0);
		rigidbody.velocity = v * mf_Speed * transform.forward;
	}
}
