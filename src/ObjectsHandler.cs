/*
 * Removes reported props once the player has moved away and then puts fresh copies back while they
 * are out of sight. Callers pass a prop with an ObjectID to OnDestroyObject, which queues its type
 * and its recorded position and rotation. Each LateUpdate works only on the head of that queue.
 * While the head's object still exists, it is destroyed once the character is at least 34 units
 * from the recorded position and that spot lies behind the camera. Once the object is gone, the
 * matching prefab is spawned there under the same test at 35 units, parented to this handler, and
 * the entry is dequeued.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ObjectsHandler : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake, so it is unusable before then; if several handlers exist, the last one to
	/// wake is kept.
	/// </summary>
	public static ObjectsHandler Instance;

	#region VARIABLES

	/// <summary>
	/// Prefabs set in the inspector; getPrefabToInstanciate picks one per eOBJECT_TYPE, and an
	/// unassigned slot returns null, which makes the respawn step skip that frame.
	/// </summary>
	[SerializeField]
	GameObject mp_WoodenBox;
	[SerializeField]
	GameObject mp_AppleBox;
	[SerializeField]
	GameObject mp_WaterMelonBox;
	[SerializeField]
	GameObject mp_MangoBox;

	[SerializeField]
	GameObject mp_Cart;
	[SerializeField]
	GameObject mp_CartWheel;

	[SerializeField]
	GameObject mp_BananaTree;
	[SerializeField]
	GameObject mp_Fence;
	[SerializeField]
	GameObject mp_Grapes;
	[SerializeField]
	GameObject mp_Pumpkin;
	[SerializeField]
	GameObject mp_Cabbage;
	[SerializeField]
	GameObject mp_SunFlower;
	[SerializeField]
	GameObject mp_RedFlower;
	[SerializeField]
	GameObject mp_WoodBunch;
	[SerializeField]
	GameObject mp_Barrel;
	[SerializeField]
	GameObject mp_Pot;

	[SerializeField]
	GameObject mp_FruitBox;
	[SerializeField]
	GameObject mp_WoodenBucket;
	[SerializeField]
	GameObject mp_WoodenBox1;
	[SerializeField]
	GameObject mp_WoodenBox2;
	[SerializeField]
	GameObject mp_WoodenBox3;

	[SerializeField]
	GameObject mp_Character;

	/// <summary>
	/// Space only inserts an inspector gap before the city prop prefabs.
	/// </summary>
	[SerializeField]
	[Space(50)]
	GameObject mp_CITY_MailBox;
	[SerializeField]
	GameObject mp_CITY_DustBin;
	[SerializeField]
	GameObject mp_CITY_GarbbageCollector;
	[SerializeField]
	GameObject mp_CITY_GarbbageBag;
	[SerializeField]
	GameObject mp_CITY_Barriacade;
	[SerializeField]
	GameObject mp_CITY_FireHydrant;
	[SerializeField]
	GameObject mp_CITY_PathBlocker;
	[SerializeField]
	GameObject mp_CITY_StreetLamp;
	[SerializeField]
	GameObject mp_CITY_PaperBox;
	[SerializeField]
	GameObject mp_CITY_WoodenCarte;
	[SerializeField]
	GameObject mp_CITY_StreetSign1;
	[SerializeField]
	GameObject mp_CITY_StreetSign2;
	[SerializeField]
	GameObject mp_CITY_StreetSign3;
	[SerializeField]
	GameObject mp_CITY_StreetSign4;
	[SerializeField]
	GameObject mp_CITY_StreetSign5;
	[SerializeField]
	GameObject mp_CITY_StreetSign6;
	[SerializeField]
	GameObject mp_CITY_StreetSign7;
	[SerializeField]
	GameObject mp_CITY_StreetSign8;
	[SerializeField]
	GameObject mp_CITY_StreetSign9;
	[SerializeField]
	GameObject mp_CITY_StreetSign10;
	[SerializeField]
	GameObject mp_CITY_StreetSign11;
	[SerializeField]
	GameObject mp_CITY_StreetSign12;
	[SerializeField]
	GameObject mp_CITY_StreetSign13;
	[SerializeField]
	GameObject mp_CITY_StreetSign14;
	[SerializeField]
	GameObject mp_CITY_BiCycle;
	[SerializeField]
	GameObject mp_CITY_TrafficLight;

	/// <summary>
	/// Both queue workers read this position every frame while entries are queued, so Start must
	/// have run first.
	/// </summary>
	GameObject Character;

	/// <summary>
	/// FIFO of props awaiting removal and respawn; it stays null until the first OnDestroyObject
	/// call, which is why both workers test for null.
	/// </summary>
	List<ObjectRecreationClass> mc_ObjectsToBeCreated;

	#endregion

	void Awake() {

		Instance = this;
	}

	void Start() {

		// Throws if CharacterController.Instance has not been assigned before this Start runs.
		Character = CharacterController.Instance.gameObject;
	}

	void LateUpdate() {

		// Runs before DestroyCollidedObject. An object destroyed this frame still counts as alive
		// until the frame ends, so its respawn comes on a later frame.
		createObjectAfterSomeDelay ();


		DestroyCollidedObject ();
	}

	public void OnDestroyObject(GameObject parentObject) {

		if (mc_ObjectsToBeCreated == null) {
			mc_ObjectsToBeCreated = new List<ObjectRecreationClass> ();
		}

		ObjectID _objId = parentObject.GetComponent<ObjectID>();

		// The duplicate check scans every queued entry by instance ID. Objects without an ObjectID
		// are ignored and so never come back.
		if (checkForObjectAlreadyAddedInQueueForRecreation (parentObject) || _objId == null) {
			return;
		}

		ObjectRecreationClass _objReCreate = new ObjectRecreationClass ();
		_objReCreate.mg_RefObject = parentObject;

		// Uses the values stored in ObjectID, not the current transform, so a prop that was pushed
		// around respawns at its recorded place.
		_objReCreate.mObjectType = _objId.mObjectType;
		_objReCreate.mv_ObjectPos = _objId.mv_ObjectPosition;
		_objReCreate.mv_ObjectRotation = _objId.mv_ObjectRotation;

		mc_ObjectsToBeCreated.Add (_objReCreate);
	}

	/// <summary>
	/// Destroys the head entry's live object when the player is far from it and it is not in front
	/// of the camera. Entries behind the head wait their turn.
	/// </summary>
	void DestroyCollidedObject() {

		if (mc_ObjectsToBeCreated == null || mc_ObjectsToBeCreated.Count <= 0) {
			return;
		}

		ObjectRecreationClass _objRecreation = mc_ObjectsToBeCreated[0];

		// A null reference means the object is already gone and the entry now waits for
		// createObjectAfterSomeDelay.
		if (_objRecreation.mg_RefObject == null) {
			return;
		}

		Vector3 _CharPos = Character.transform.position;
		Vector3 _ObjectPOs = _objRecreation.mv_ObjectPos;

		if (Vector3.Distance (_CharPos, _ObjectPOs) < 34) {
			return;
		}

		// The vector points from the object to the camera. For example, camera at the origin
		// facing +z with the object at (0,0,10) gives a dot of -10, so it is in front and kept. At
		// (0,0,-10) the dot is 10 and it is destroyed.
		if (Vector3.Dot (Camera.main.transform.forward, (Camera.main.transform.position - _objRecreation.mv_ObjectPos)) < 0) {
			return;
		}
		Destroy (_objRecreation.mg_RefObject);
	}

	bool checkForObjectAlreadyAddedInQueueForRecreation(GameObject recreationObj) {

		foreach (ObjectRecreationClass obj in mc_ObjectsToBeCreated) {
			// Compares by instance ID, so the same GameObject reported twice is queued once.
			if (obj.mg_RefObject.GetInstanceID () == recreationObj.GetInstanceID ()) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Spawns a replacement for the head entry once its old object is gone, using the same distance
	/// and behind-camera test as the destroy step.
	/// </summary>
	void createObjectAfterSomeDelay() {

		if (mc_ObjectsToBeCreated == null || mc_ObjectsToBeCreated.Count <= 0) {
			return;
		}

		ObjectRecreationClass _objRecreation = mc_ObjectsToBeCreated[0];

		// Unity's bool conversion treats a destroyed object as false, so this passes only after
		// the Destroy has taken effect.
		if (_objRecreation.mg_RefObject) {
			return;
		}

		Vector3 _CharPos = Character.transform.position;
		Vector3 _ObjectPOs = _objRecreation.mv_ObjectPos;

		// The threshold is one unit larger than the destroy step's. A character 34.5 units away
		// gets the prop destroyed but not respawned until reaching 35.
		if (Vector3.Distance (_CharPos, _ObjectPOs) < 35) {
			return;
		}

		if (Vector3.Dot (Camera.main.transform.forward, (Camera.main.transform.position - _objRecreation.mv_ObjectPos)) < 0) {
			return;
		}

		GameObject objPrefabToInstanciate = getPrefabToInstanciate (_objRecreation.mObjectType);

		// Returns without dequeuing, so the same entry is checked again on the next frame.
		if (objPrefabToInstanciate == null) {
			return;
		}
		// Spawned with identity rotation, then given the recorded Euler angles, and parented under
		// this handler.
		GameObject obj = Instantiate (objPrefabToInstanciate, _objRecreation.mv_ObjectPos, Quaternion.identity) as GameObject;

		obj.transform.eulerAngles = _objRecreation.mv_ObjectRotation;
		obj.transform.parent = transform;

		// Dequeued only after a successful spawn, so the next entry starts being handled on a
		// later frame.
		mc_ObjectsToBeCreated.RemoveAt (0);
	}

	/// <summary>
	/// Maps an object type to its inspector prefab. NONE and any type not listed return null.
	/// </summary>
	GameObject getPrefabToInstanciate(eOBJECT_TYPE _objType) {

		GameObject _objToBeReturned = null;

		switch (_objType) {

		case eOBJECT_TYPE.NONE:
			_objToBeReturned = null; 
			break;

		case eOBJECT_TYPE.WOODENBOX:
			_objToBeReturned = mp_WoodenBox;
			break;

		case eOBJECT_TYPE.APPLE_FRUIT_BOX:
			_objToBeReturned = mp_AppleBox;
			break;

		case eOBJECT_TYPE.MANGO_BOX:
			_objToBeReturned = mp_MangoBox;
			break;

		case eOBJECT_TYPE.WATERMELON_BOX:
			_objToBeReturned = mp_WaterMelonBox;
			break;

		case eOBJECT_TYPE.CART:
			_objToBeReturned = mp_Cart;
			break;

		case eOBJECT_TYPE.CART_WHEEL:
			_objToBeReturned = mp_CartWheel;
			break;

		case eOBJECT_TYPE.BANANA_TREE:
			_objToBeReturned = mp_BananaTree;
			break;

		case eOBJECT_TYPE.FENCE:
			_objToBeReturned = mp_Fence;
			break;

		case eOBJECT_TYPE.CABBAGE:
			_objToBeReturned = mp_Cabbage;
			break;

		case eOBJECT_TYPE.REDFLOWER:
			_objToBeReturned = mp_RedFlower;
			break;

		case eOBJECT_TYPE.SUNFLOWER:
			_objToBeReturned = mp_SunFlower;
			break;

		case eOBJECT_TYPE.WOOD:
			_objToBeReturned = mp_WoodBunch;
			break;

		case eOBJECT_TYPE.GRAPES:
			_objToBeReturned = mp_Grapes;
			break;

		case eOBJECT_TYPE.PUMPKIN:
			_objToBeReturned = mp_Pumpkin;
			break;

		case eOBJECT_TYPE.BARREL:
			_objToBeReturned = mp_Barrel;
			break;

		case eOBJECT_TYPE.POT:
			_objToBeReturned = mp_Pot;
			break;

		case eOBJECT_TYPE.WOODEN_BUCKET:
			_objToBeReturned = mp_WoodenBucket;
			break;

		case eOBJECT_TYPE.WOODEN_BOX_1:
			_objToBeReturned = mp_WoodenBox1;
			break;

		case eOBJECT_TYPE.WOODEN_BOX_2:
			_objToBeReturned = mp_WoodenBox2;
			break;

		case eOBJECT_TYPE.WOODEN_BOX_3:
			_objToBeReturned = mp_WoodenBox3;
			break;

		case eOBJECT_TYPE.FRUIT_SHOP:
			_objToBeReturned = mp_FruitBox;
			break;

		case eOBJECT_TYPE.CITY_BARRICADE:
			_objToBeReturned = mp_CITY_Barriacade;
			break;

		case eOBJECT_TYPE.CITY_BICYCLE:
			_objToBeReturned = mp_CITY_BiCycle;
			break;

		case eOBJECT_TYPE.CITY_DUSTBIN:
			_objToBeReturned = mp_CITY_DustBin;
			break;

		case eOBJECT_TYPE.CITY_FIREHYDRANT:
			_objToBeReturned = mp_CITY_FireHydrant;
			break;

		case eOBJECT_TYPE.CITY_GARBBAGEBAG:
			_objToBeReturned = mp_CITY_GarbbageBag;
			break;

		case eOBJECT_TYPE.CITY_GARBBAGECOLLECTOR:
			_objToBeReturned = mp_CITY_GarbbageCollector;
			break;

		case eOBJECT_TYPE.CITY_MAILBOX:
			_objToBeReturned = mp_CITY_MailBox;
			break;

		case eOBJECT_TYPE.CITY_PAPERBOX:
			_objToBeReturned = mp_CITY_PaperBox;
			break;

		case eOBJECT_TYPE.CITY_PATHBLOCKER:
			_objToBeReturned = mp_CITY_PathBlocker;
			break;

		case eOBJECT_TYPE.CITY_STREETLAMP:
			_objToBeReturned = mp_CITY_StreetLamp;
			break;

		case eOBJECT_TYPE.CITY_STREETSIGN_1:
			_objToBeReturned = mp_CITY_StreetSign1;
			break;

		case eOBJECT_TYPE.CITY_STREETSIGN_2:
			_objToBeReturned = mp_CITY_StreetSign2;
			break;

		case eOBJECT_TYPE.CITY_STREETSIGN_3:
			_objToBeReturned = mp_CITY_StreetSign3;
			break;

		case eOBJECT_TYPE.CITY_STREETSIGN_4:
			_objToBeReturned = mp_CITY_StreetSign4;
			break;

		case eOBJECT_TYPE.CITY_STREETSIGN_5:
			_objToBeReturned = mp_CITY_StreetSign5;
			break;

		case eOBJECT_TYPE.CITY_STREETSIGN_6:
			_objToBeReturned = mp_CITY_StreetSign6;
			break;

		case eOBJECT_TYPE.CITY_STREETSIGN_7:
			_objToBeReturned = mp_CITY_StreetSign7;
			break;

		case eOBJECT_TYPE.CITY_STREETSIGN_8:
			_objToBeReturned = mp_CITY_StreetSign8;
			break;

		case eOBJECT_TYPE.CITY_STREETSIGN_9:
			_objToBeReturned = mp_CITY_StreetSign9;
			break;

		case eOBJECT_TYPE.CITY_STREETSIGN_10:
			_objToBeReturned = mp_CITY_StreetSign10;
			break;

		case eOBJECT_TYPE.CITY_STREETSIGN_11:
			_objToBeReturned = mp_CITY_StreetSign11;
			break;

		case eOBJECT_TYPE.CITY_STREETSIGN_12:
			_objToBeReturned = mp_CITY_StreetSign12;
			break;

		case eOBJECT_TYPE.CITY_STREETSIGN_13:
			_objToBeReturned = mp_CITY_StreetSign13;
			break;

		case eOBJECT_TYPE.CITY_STREETSIGN_14:
			_objToBeReturned = mp_CITY_StreetSign14;
			break;

		case eOBJECT_TYPE.CITY_WOODENCARTE :
			_objToBeReturned = mp_CITY_WoodenCarte;
			break;

		case eOBJECT_TYPE.CITY_TRAFFICLIGHT :
			_objToBeReturned = mp_CITY_TrafficLight;
			break;

		default :
			_objToBeReturned = null;
			break;
		}

		return _objToBeReturned;
	}
}

/// <summary>
/// One queued prop: its live reference, used for destroying it and checking for duplicates, plus
/// the type, position and Euler rotation used for respawning it.
/// </summary>
class ObjectRecreationClass {

	public GameObject mg_RefObject;
	public eOBJECT_TYPE mObjectType;
	public Vector3 mv_ObjectPos;
	public Vector3 mv_ObjectRotation;
}
