/*
 * Tracks one breakable prop: its type, its starting pose, whether it has been hit, its effect, and
 * its child pieces. Collision code marks mb_ISCollided and asks getMassBasedOnObjectType for child
 * masses. Under the Car controller, CustomUpdate counts time after the hit and turns off the
 * children's colliders after four seconds. CustomUpdate is not a Unity message, so it runs only
 * when other code calls it.
 */
using UnityEngine;

public class ObjectID : MonoBehaviour
{
		public eOBJECT_TYPE mObjectType;

		[HideInInspector]
		public Vector3 mv_ObjectPosition;
		[HideInInspector]
		public Vector3 mv_ObjectRotation;

		public bool mb_ISCollided = false;

		public GameObject	mg_Particle;

		public GameObject[] objChildren;

		/// <summary>
		/// Seconds counted toward RestTime. Calls to getMassBasedOnObjectType reset it, so each new
		/// break restarts the wait.
		/// </summary>
		float delayTime = 0;
		float RestTime = 4f;

		void Start ()
		{
				mv_ObjectPosition = transform.position;
				mv_ObjectRotation = transform.eulerAngles;
		}

		public void CustomUpdate ()
		{
				if (!mb_ISCollided)
						return;
				// Time only builds up under the Car controller. With delayTime reset to 0 at the
				// end, colliders are disabled again every four seconds.
				if (GameplayManager.Instance.mGameContoller == eGAME_CONTROLLER.Car) {
						delayTime += Time.deltaTime;
						if (delayTime >= RestTime) {
								delayTime = 0;
								disableCollidersOfAllChild ();
						}
				}
		}

		void disableCollidersOfAllChild ()
		{
				foreach (GameObject g_Obj in objChildren) {
						g_Obj.GetComponent<Collider> ().enabled = false;
				}
		}

		public float getMassBasedOnObjectType ()
		{
				// Types not listed below keep a mass of 1.
				float objMass = 1;
				delayTime = 0;
				switch (mObjectType) {
				
				case eOBJECT_TYPE.WOODENBOX:
						objMass = 0.5f;
						break;
				case eOBJECT_TYPE.APPLE_FRUIT_BOX:
				case eOBJECT_TYPE.WATERMELON_BOX:
				case eOBJECT_TYPE.MANGO_BOX: 
						objMass = 1.25f;
						break;
				case eOBJECT_TYPE.CART:
						objMass = 5f;
						break;
				case eOBJECT_TYPE.CART_WHEEL:
						objMass = 3f;
						break;
				case eOBJECT_TYPE.BANANA_TREE: 
						objMass = 5f;
						break;
				case eOBJECT_TYPE.FENCE:
						objMass = 2f;
						break;
				case eOBJECT_TYPE.CABBAGE:
						objMass = 1f;
						break;
				case eOBJECT_TYPE.PUMPKIN: 
						objMass = 1f;
						break;
				case eOBJECT_TYPE.GRAPES:
						objMass = 2f;
						break;
				case eOBJECT_TYPE.REDFLOWER:
						objMass = 4f;
						break;
				case eOBJECT_TYPE.SUNFLOWER:
						objMass = 1f;
						break;
				case eOBJECT_TYPE.WOOD: 
						objMass = 2f;
						break;
				case eOBJECT_TYPE.BARREL:
						objMass = 0.25f;
						break;
				case eOBJECT_TYPE.POT:
				case eOBJECT_TYPE.FRUIT_SHOP:
				case eOBJECT_TYPE.WOODEN_BUCKET: 
						objMass = 0.5f;
						break;
				case eOBJECT_TYPE.WOODEN_BOX_1:
				case eOBJECT_TYPE.WOODEN_BOX_2:
				case eOBJECT_TYPE.WOODEN_BOX_3: 
						objMass = 0.25f;
						break;
				
				}
				// In Car mode masses are divided by 3: a CART piece becomes 5/3 ≈ 1.67, and a
				// BARREL piece 0.25/3 ≈ 0.083.
				if (GameplayManager.Instance.mGameContoller == eGAME_CONTROLLER.Car) {
						objMass /= 3;
				} 
				return objMass;
		}
}
