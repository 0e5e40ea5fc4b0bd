/*
 * Breaks up and scores scenery when the player's car runs into it, choosing what to do from the
 * tag of the object hit. OnCollisionEnter sends City-theme games to CityThemeCollisionHandler;
 * otherwise each prop tag follows the same pattern. The prop's parent is handed to ObjectsHandler,
 * and the children listed in the parent's ObjectID get Rigidbodies, mass and enabled colliders.
 * The parent's particle object is switched on and the struck piece gets an impulse.
 * GameplayManager is told once per prop, guarded by the ObjectID's mb_ISCollided flag. While
 * contact lasts, OnCollisionStay keeps calling CustomUpdate on the touched object's ObjectID.
 */
using UnityEngine;

public class CarCollisionHandler : MonoBehaviour {
	
	public ForceMode _forceMode;
	/// <summary>
	/// Impulse size used only by the FruitBox branch; the other branches pass fixed literals to
	/// ApplyForceForColliderObj or AddForce instead.
	/// </summary>
	public float mf_Force = 1000.0f;
	
	/// <summary>
	/// Unity calls this once when a contact begins. The tag chain is an else-if ladder, so only the
	/// first matching tag is handled and unknown tags do nothing outside the City theme.
	/// </summary>
	void OnCollisionEnter(Collision _col)
	{
		// The City theme has its own rules, so the return keeps the farm-style tag handling below
		// from also running.
		if (GlobalVariables.mGameTheme == eGAME_THEME.City) {
			CityThemeCollisionHandler (_col);
			return;
		}
		// The goat's mb_IsCollided check keeps a goat that has already been struck from being hit
		// again.
		if (_col.gameObject.tag == "EnemyGoat" && !_col.gameObject.GetComponent<EnemyGoatCharacter>().mb_IsCollided) {
			// The push direction is the opposite of the car's travel direction; for a car moving
			// along +z this is (0,0,-1).
			Vector3 _dir = -(this.gameObject.rigidbody.velocity.normalized);
			_col.gameObject.GetComponent<EnemyGoatCharacter>().OnCollidedWithPlayer(_dir);
		}
		else if (_col.gameObject.tag == "Character" && _col.gameObject.GetComponent<Animator>()) {
			_col.gameObject.GetComponent<Animator>().enabled = false;
			_col.gameObject.GetComponent<Collider>().enabled = false;
			_col.gameObject.GetComponent<HumoidCollision>().createBloodParticle();
			ObjectID _objectID = _col.transform.parent.gameObject.GetComponent<ObjectID>();
			
			// Only characters whose parent carries an ObjectID are reported for scoring.
			if(_objectID)
			{
				GameplayManager.Instance.onObjectCollided(_objectID.mObjectType,_col.gameObject.transform.position);
				Debug.Log("onCharCollision");
			}
		}
		else if (_col.gameObject.tag == "FruitBox") {

			ObjectsHandler.Instance.OnDestroyObject(_col.transform.parent.gameObject);
			
			ObjectID _objectID = _col.transform.parent.gameObject.GetComponent<ObjectID>();
	
			// A struck piece with no Rigidbody means the prop has not been broken yet. Both the
			// loop below and ApplyForceForColliderObj add one, so a second hit on the same piece
			// skips rebuilding the children.
			if(!_col.gameObject.GetComponent<Rigidbody>())
			{		
					GameObject[] _objects = _objectID.objChildren;
				
				// Every child gets the same mass, taken from the ObjectID's type.
				float _mass = _objectID.getMassBasedOnObjectType();
				
				foreach(GameObject _obj in _objects)
				{
					if(!_obj.GetComponent<Rigidbody>())
					{
						_obj.AddComponent<Rigidbody>();
					}
					setMassAndAddColliderForObject(_obj,_mass);
				}
			}
			
			if(_objectID.mg_Particle)
			{
				_objectID.mg_Particle.SetActive(true);
			}


			// With the default mf_Force of 1000, a car moving along +x gives the struck piece an
			// impulse of (-1000,0,0).
			ApplyForceForColliderObj(mf_Force , _col.gameObject);
			
			// Several children of one prop can each be hit, and the flag keeps the score event to
			// one per prop.
			if(!_objectID.mb_ISCollided)
			{
				_objectID.mb_ISCollided = true;
				GameplayManager.Instance.onObjectCollided(_objectID.mObjectType,_col.gameObject.transform.position);
			}
		}

		else if (_col.gameObject.tag == "WoodenBox") {
			
			// WoodenBox follows the FruitBox steps except that no impulse is applied to the struck
			// piece.
			ObjectsHandler.Instance.OnDestroyObject(_col.transform.parent.gameObject);
			
			ObjectID _objectID = _col.transform.parent.gameObject.GetComponent<ObjectID>();
			
			if(!_col.gameObject.GetComponent<Rigidbody>())
			{		
				GameObject[] _objects = _objectID.objChildren;
				
				float _mass = _objectID.getMassBasedOnObjectType();
				
				foreach(GameObject _obj in _objects)
				{
					if(!_obj.GetComponent<Rigidbody>())
					{
						_obj.AddComponent<Rigidbody>();
					}
					setMassAndAddColliderForObject(_obj,_mass);
				}
			}
			
			if(_objectID.mg_Particle)
			{
				_objectID.mg_Particle.SetActive(true);
			}
		
		if(!_objectID.mb_ISCollided)
		{
			_objectID.mb_ISCollided = true;
			GameplayManager.Instance.onObjectCollided(_objectID.mObjectType,_col.gameObject.transform.position);
		}
	}

		else if (_col.gameObject.tag == "Cart" || _col.gameObject.tag == "Wheel" || _col.gameObject.tag == "FruitShop") {
			
			ObjectsHandler.Instance.OnDestroyObject(_col.transform.parent.gameObject);
			
			ObjectID _objectID = _col.transform.parent.gameObject.GetComponent<ObjectID>();
			
			if(!_col.gameObject.GetComponent<Rigidbody>())
			{		
				GameObject[] _objects = _objectID.objChildren;
				
				float _mass = _objectID.getMassBasedOnObjectType();
				
				foreach(GameObject _obj in _objects)
				{
					if(!_obj.GetComponent<Rigidbody>())
					{
						_obj.AddComponent<Rigidbody>();
					}
					setMassAndAddColliderForObject(_obj,_mass);
				}
			}
			
			if(_objectID.mg_Particle)
			{
				_objectID.mg_Particle.SetActive(true);
			}
			
			
			// Carts, wheels and fruit shops get a far smaller push (2) than fruit boxes.
			ApplyForceForColliderObj(2 , _col.gameObject);
			
			if(!_objectID.mb_ISCollided)
			{
				_objectID.mb_ISCollided = true;
				GameplayManager.Instance.onObjectCollided(_objectID.mObjectType,_col.gameObject.transform.position);
			}
		}

		
		else if (_col.gameObject.tag == "BananaTree") {
			
			ObjectsHandler.Instance.OnDestroyObject(_col.transform.parent.gameObject);
			
			ObjectID _objectID = _col.transform.parent.gameObject.GetComponent<ObjectID>();
			
			if(!_col.gameObject.GetComponent<Rigidbody>())
			{		
				GameObject[] _objects = _objectID.objChildren;
				
				float _mass = _objectID.getMassBasedOnObjectType();
				
				foreach(GameObject _obj in _objects)
				{
					if(!_obj.GetComponent<Rigidbody>())
					{
						_obj.AddComponent<Rigidbody>();
					}
					setMassAndAddColliderForObject(_obj,_mass);
				}
			}
			
			if(_objectID.mg_Particle)
			{
				_objectID.mg_Particle.SetActive(true);
			}		
		
			ApplyForceForColliderObj(5 , _col.gameObject);

			if(!_objectID.mb_ISCollided)
			{
				_objectID.mb_ISCollided = true;
				GameplayManager.Instance.onObjectCollided(_objectID.mObjectType,_col.gameObject.transform.position);
			}
		}

			
		
		else if (_col.gameObject.tag == "Fence") {
			
			ObjectsHandler.Instance.OnDestroyObject(_col.transform.parent.gameObject);
			
			ObjectID _objectID = _col.transform.parent.gameObject.GetComponent<ObjectID>();
			
			if(!_col.gameObject.GetComponent<Rigidbody>())
			{		
				GameObject[] _objects = _objectID.objChildren;
				
				float _mass = _objectID.getMassBasedOnObjectType();
				
				foreach(GameObject _obj in _objects)
				{
					if(!_obj.GetComponent<Rigidbody>())
					{
						_obj.AddComponent<Rigidbody>();
					}
					setMassAndAddColliderForObject(_obj,_mass);
				}
			}


			
			if(_objectID.mg_Particle)
			{
				_objectID.mg_Particle.SetActive(true);
			}		
			ApplyForceForColliderObj(5 , _col.gameObject);
			if(!_objectID.mb_ISCollided)
			{
				_objectID.mb_ISCollided = true;
				GameplayManager.Instance.onObjectCollided(_objectID.mObjectType,_col.gameObject.transform.position);
			}
		}

			
		
		else if (_col.gameObject.tag == "Pumpkin") {
			
			ObjectsHandler.Instance.OnDestroyObject(_col.transform.parent.gameObject);
			
			ObjectID _objectID = _col.transform.parent.gameObject.GetComponent<ObjectID>();

			if(!_col.gameObject.GetComponent<Rigidbody>())
			{		
				GameObject[] _objects = _objectID.objChildren;
				
				float _mass = _objectID.getMassBasedOnObjectType();
				
				foreach(GameObject _obj in _objects)
				{
					if(!_obj.GetComponent<Rigidbody>())
					{
						_obj.AddComponent<Rigidbody>();
					}

					// Drag is set before setMassAndAddColliderForObject because that helper
					// changes only mass and the collider, so the drag stays.
					_obj.rigidbody.drag = 0.5f;

					setMassAndAddColliderForObject(_obj,_mass);


					// Instance IDs identify the exact piece the car touched among the children.
					if(_obj.GetInstanceID() == _col.gameObject.GetInstanceID()){

						// This must come after setMassAndAddColliderForObject, which would
						// otherwise reset the mass. With a type mass of 2, the struck piece ends
						// at 20 and the rest stay at 2.
						_obj.rigidbody.mass = _mass*10;

					}
				}
			}


			
			if(_objectID.mg_Particle)
			{
				_objectID.mg_Particle.SetActive(true);
			}		
			// ApplyForceForColliderObj sets the struck piece's drag to 0.2, replacing the 0.5
			// given in the loop.
			ApplyForceForColliderObj(5 , _col.gameObject);
			if(!_objectID.mb_ISCollided)
			{
				_objectID.mb_ISCollided = true;
				GameplayManager.Instance.onObjectCollided(_objectID.mObjectType,_col.gameObject.transform.position);
			}
		}

	
		else if (_col.gameObject.tag == "Cabbage" || _col.gameObject.tag == "RedFlower") {
			
			ObjectsHandler.Instance.OnDestroyObject(_col.transform.parent.gameObject);
			
			ObjectID _objectID = _col.transform.parent.gameObject.GetComponent<ObjectID>();
			
			if(!_col.gameObject.GetComponent<Rigidbody>())
			{		
				GameObject[] _objects = _objectID.objChildren;
				
				float _mass = _objectID.getMassBasedOnObjectType();
				
				foreach(GameObject _obj in _objects)
				{
					if(!_obj.GetComponent<Rigidbody>())
					{
						_obj.AddComponent<Rigidbody>();
					}
					
					_obj.rigidbody.drag = 0.5f;
					
					setMassAndAddColliderForObject(_obj,_mass);
				}
			}
			
			if(_objectID.mg_Particle)
			{
				_objectID.mg_Particle.SetActive(true);
			}		

			// These light plants are popped straight up with a fixed impulse, whatever the car's
			// direction or speed.
			Vector3 _forceDir = Vector3.up;
																 
			_col.gameObject.rigidbody.AddForce(_forceDir*2.5f,ForceMode.Impulse);
			if(!_objectID.mb_ISCollided)
			{
				_objectID.mb_ISCollided = true;
				GameplayManager.Instance.onObjectCollided(_objectID.mObjectType,_col.gameObject.transform.position);
			}
		}

			
		else if (_col.gameObject.tag == "Grapes") {
			
			ObjectsHandler.Instance.OnDestroyObject(_col.transform.parent.gameObject);
			
			ObjectID _objectID = _col.transform.parent.gameObject.GetComponent<ObjectID>();

			if(!_col.gameObject.GetComponent<Rigidbody>())
			{		
				GameObject[] _objects = _objectID.objChildren;
				
				float _mass = _objectID.getMassBasedOnObjectType();
				
				foreach(GameObject _obj in _objects)
				{
					if(!_obj.GetComponent<Rigidbody>())
					{
						_obj.AddComponent<Rigidbody>();
					}
					
					_obj.rigidbody.drag = 0.5f;
					
					setMassAndAddColliderForObject(_obj,_mass);
				}
			}
			
			if(_objectID.mg_Particle)
			{
				_objectID.mg_Particle.SetActive(true);
			}		
			
			Vector3 _forceDir = Vector3.up;
			
			// Grapes get a smaller upward impulse than cabbages and flowers (1.5 against 2.5).
			_col.gameObject.rigidbody.AddForce(_forceDir*1.5f,ForceMode.Impulse);
			
			if(!_objectID.mb_ISCollided)
			{
				_objectID.mb_ISCollided = true;
				GameplayManager.Instance.onObjectCollided(_objectID.mObjectType,_col.gameObject.transform.position);
			}
		}

			
		else if (_col.gameObject.tag == "Sunflower") {
			
			ObjectsHandler.Instance.OnDestroyObject(_col.transform.parent.gameObject);
			
			ObjectID _objectID = _col.transform.parent.gameObject.GetComponent<ObjectID>();

			if(!_col.gameObject.GetComponent<Rigidbody>())
			{		
				GameObject[] _objects = _objectID.objChildren;
				
				float _mass = _objectID.getMassBasedOnObjectType();
				
				foreach(GameObject _obj in _objects)
				{
					if(!_obj.GetComponent<Rigidbody>())
					{
						_obj.AddComponent<Rigidbody>();
					}
					
					_obj.rigidbody.drag = 0.5f;
					
					setMassAndAddColliderForObject(_obj,_mass);
				}
			}
			
			if(_objectID.mg_Particle)
			{
				_objectID.mg_Particle.SetActive(true);
			}		
		
			Vector3 _forceDir = Vector3.up;
			
			_col.gameObject.rigidbody.AddForce(_forceDir*2.5f,ForceMode.Impulse);
			
			if(!_objectID.mb_ISCollided)
			{
				_objectID.mb_ISCollided = true;
				GameplayManager.Instance.onObjectCollided(_objectID.mObjectType,_col.gameObject.transform.position);
			}
		}
						
				
		else if (_col.gameObject.tag == "Wood") {
			
			ObjectsHandler.Instance.OnDestroyObject(_col.transform.parent.gameObject);
			
			ObjectID _objectID = _col.transform.parent.gameObject.GetComponent<ObjectID>();

			if(!_col.gameObject.GetComponent<Rigidbody>())
			{		
				GameObject[] _objects = _objectID.objChildren;
				
				float _mass = _objectID.getMassBasedOnObjectType();
				
				foreach(GameObject _obj in _objects)
				{
					if(!_obj.GetComponent<Rigidbody>())
					{
						_obj.AddComponent<Rigidbody>();
					}
					
					_obj.rigidbody.drag = 0.2f;
					
					setMassAndAddColliderForObject(_obj,_mass);
				}
			}
			
			if(_objectID.mg_Particle)
			{
				_objectID.mg_Particle.SetActive(true);
			}		
		
			// The sum is the world vector (0,1,1). It is not normalized, so scaling by 2.5 gives
			// (0,2.5,2.5), an impulse of about 3.54 at 45 degrees up and forward in world space.
			Vector3 _forceDir = Vector3.up + Vector3.forward;
			
			_col.gameObject.rigidbody.AddForce(_forceDir*2.5f,ForceMode.Impulse);
			
			if(!_objectID.mb_ISCollided)
			{
				_objectID.mb_ISCollided = true;
				GameplayManager.Instance.onObjectCollided(_objectID.mObjectType,_col.gameObject.transform.position);
			}
		}
						
		else if (_col.gameObject.tag == "Barrel" || _col.gameObject.tag == "Pot" || _col.gameObject.tag == "WoodenBucket") {
			
			ObjectsHandler.Instance.OnDestroyObject(_col.transform.parent.gameObject);
			
			ObjectID _objectID = _col.transform.parent.gameObject.GetComponent<ObjectID>();
			
			if(!_col.gameObject.GetComponent<Rigidbody>())
			{		
				GameObject[] _objects = _objectID.objChildren;
				
				float _mass = _objectID.getMassBasedOnObjectType();
				
				foreach(GameObject _obj in _objects)
				{
					if(!_obj.GetComponent<Rigidbody>())
					{
						_obj.AddComponent<Rigidbody>();
					}
					
					// Barrels, pots and buckets use the lower 0.2 drag that the Wood branch uses,
					// instead of the 0.5 given to plants.
					_obj.rigidbody.drag = 0.2f;
					
					setMassAndAddColliderForObject(_obj,_mass);
				}
			}
			
			if(_objectID.mg_Particle)
			{
				_objectID.mg_Particle.SetActive(true);
			}		
			
			Vector3 _forceDir = Vector3.up;
			
			_col.gameObject.rigidbody.AddForce(_forceDir*1.5f,ForceMode.Impulse);
			
			if(!_objectID.mb_ISCollided)
			{
				_objectID.mb_ISCollided = true;
				GameplayManager.Instance.onObjectCollided(_objectID.mObjectType,_col.gameObject.transform.position);
			}
		}

	}
	
	/// <summary>
	/// Expects the object to already hold a Rigidbody and a Collider; callers add the Rigidbody
	/// first. Colliders are enabled here so loose pieces can hit the ground and each other.
	/// </summary>
	void setMassAndAddColliderForObject(GameObject _obj , float mass)
	{
		Rigidbody _rigidBody = _obj.GetComponent<Rigidbody>();
		_rigidBody.mass = mass;
		_obj.GetComponent<Collider>().enabled = true;
	}
	
	/// <summary>
	/// Adds a Rigidbody only when missing, so the push works whether or not the child loop already
	/// made the piece physical.
	/// </summary>
	void ApplyForceForColliderObj(float forceSpeed,GameObject _colObj)
	{
		if(!_colObj.GetComponent<Rigidbody>())
		{
			_colObj.AddComponent<Rigidbody>();
		}
		
		// This overwrites any drag a caller set on the same piece just before.
		_colObj.rigidbody.drag = 0.2f;
		// Vector3.normalized returns zero for a near-zero vector, so a stationary car gives no
		// impulse.
		Vector3 _dir = -(this.gameObject.rigidbody.velocity.normalized);
		_colObj.rigidbody.AddForce(_dir*forceSpeed,ForceMode.Impulse);
	}
	
	void OnTriggerEnter(Collider _col)
	{
				
	}

	/// <summary>
	/// Unity calls this every physics step while contact lasts. Because &amp;&amp; binds tighter
	/// than ||, any tag other than Static or Untagged passes, ground included.
	/// </summary>
	void OnCollisionStay(Collision _col)
	{
	
		if(_col.gameObject.tag != "Static" &&  _col.gameObject.tag != "Untagged" || _col.gameObject.tag == "ground"){
						
			// The parent check lets objects with no parent, or a parent without an ObjectID, be
			// ignored.
			if(_col.transform.parent && _col.transform.parent.gameObject.GetComponent<ObjectID>())
			{
				_col.transform.parent.gameObject.GetComponent<ObjectID>().CustomUpdate();
			}
		}

	}


	/// <summary>
	/// The City theme ignores these structural and vehicle tags. Characters are run over without a
	/// score report, cars are knocked out of their AI once, and every other tag is broken apart as
	/// a generic prop.
	/// </summary>
	void CityThemeCollisionHandler(Collision _col)
	{


		if (_col.gameObject.tag == "Untagged" || _col.gameObject.tag == "Static" || _col.gameObject.tag == "ground" || _col.gameObject.tag == "Vehicles" || _col.gameObject.tag == "Player") {
			return;
		}
		
		
		if (_col.gameObject.tag == "Character" && _col.gameObject.GetComponent<Animator>()) {
			_col.gameObject.GetComponent<Animator>().enabled = false;
			_col.gameObject.GetComponent<Collider>().enabled = false;
			_col.gameObject.GetComponent<HumoidCollision>().createBloodParticle();
		}
		else if(_col.gameObject.tag == "Car"){
			// The _isCollision check limits OnCarhit to the first hit. Adding the Rigidbody only
			// inside this branch means a car that has already been hit does not get a second one.
			if(!_col.gameObject.GetComponent<CarAIMovementController>()._isCollision){

				_col.gameObject.GetComponent<CarAIMovementController>().OnCarhit();
				_col.gameObject.AddComponent<Rigidbody>();
			}
		}
		else
		{
			// Logs the tag of each generic prop the car breaks.
			Debug.Log(_col.gameObject.tag);
			ObjectsHandler.Instance.OnDestroyObject(_col.transform.parent.gameObject);
			
			ObjectID _objectID = _col.transform.parent.gameObject.GetComponent<ObjectID>();
			
			if(!_col.gameObject.GetComponent<Rigidbody>())
			{		
				GameObject[] _objects = _objectID.objChildren;
				
				// City props use a fixed mass of 1 for every child instead of a per-type mass.
				float _mass = 1.0f;
				
				foreach(GameObject _obj in _objects)
				{
					if(!_obj.GetComponent<Rigidbody>())
					{
						_obj.AddComponent<Rigidbody>();
					}
					
					_obj.rigidbody.drag = 0.1f;
					
					setMassAndAddColliderForObject(_obj,_mass);
				}
			}
			
			if(_objectID.mg_Particle)
			{
				_objectID.mg_Particle.SetActive(true);
			}
			
			
			// City props get a stronger push (7) than any fixed value in the standard theme.
			ApplyForceForColliderObj(7 , _col.gameObject);
			
			if(!_objectID.mb_ISCollided)
			{
				_objectID.mb_ISCollided = true;
				GameplayManager.Instance.onObjectCollided(_objectID.mObjectType,_col.gameObject.transform.position);
			}
		}
	}

}
