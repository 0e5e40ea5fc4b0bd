/*
 * Turns the goat's physical contacts into game reactions: knocking back enemy goats, downing human
 * characters, and breaking tagged props apart. OnCollisionEnter picks a branch by the struck
 * object's tag. A prop branch asks ObjectsHandler to handle the prop's parent, gives each listed
 * child piece a Rigidbody with a mass from ObjectID, and impulses the struck piece. The first hit
 * on a prop is reported to GameplayManager. Character hits raise a counter that Update watches to
 * start the level-fail sequence, and the City theme sends every contact through a separate,
 * simpler handler.
 */
using UnityEngine;

public class GoatCollisionController : MonoBehaviour
{
		public GameObject gg;
		/// <summary>
		/// Counts humans downed outside the City theme; Update acts when it reaches 2 and then
		/// pushes it to 3.
		/// </summary>
		int	mi_HumansHit;
		public GameObject ui;
		public ForceMode _forceMode;
		/// <summary>
		/// Impulse strength used only for FruitBox hits, through ApplyForceForColliderObj; the
		/// Cart, tree, fence and wood branches pass their own constants.
		/// </summary>
		public float mf_Force = 1000f;

		void freezeTime ()
		{
				// A time scale of 0 stops scaled time, so physics and any Invoke still pending
				// stop too.
				Time.timeScale = 0;
		}

		void ads ()
		{
				DaldaLorAdsManager.Instance.ShowAd (GameState.LEVEL_FAIL);
				DaldaLorAdsManager.Instance.HideGplus ();
		}

		void Update ()
		{
				// Tests for exactly 2, so the block below runs once, on the frame after the second
				// human hit.
				if (mi_HumansHit == 2) {
						gg.SetActive (true);
						// The ad is scheduled at 1 second and the freeze at 2. Invoke counts
						// scaled time, so anything scheduled after freezeTime runs would never
						// fire.
						Invoke ("ads", 1);
						Invoke ("freezeTime", 2);
						ui.SetActive (false);
						// Moving the count past 2 keeps this block from running again on later
						// frames.
						mi_HumansHit++;
				}
				
		}

		void OnCollisionEnter (Collision _col)
		{
				// City levels bypass all the tag branches below, including the human counter.
				if (GlobalVariables.mGameTheme == eGAME_THEME.City) {
						CityThemeCollisionHandler (_col);
						return;
				}
				if (_col.gameObject.tag == "EnemyGoat") {
						
						// The enemy is pushed opposite to the goat's own heading; normalizing
						// makes the direction independent of speed.
						Vector3 forceDir = -gameObject.rigidbody.velocity.normalized;
						_col.gameObject.GetComponent<EnemyGoatCharacter> ().OnCollidedWithPlayer (forceDir);
				} else if (_col.gameObject.tag == "Character" && _col.gameObject.GetComponent<Animator> ()) {
						// Only this branch raises the counter, so only human hits outside the City
						// theme lead to the fail sequence.
						mi_HumansHit++;
						// With the Animator off, the Animator test in this branch's condition
						// fails on any later contact, so each character counts once.
						_col.gameObject.GetComponent<Animator> ().enabled = false;
						_col.gameObject.GetComponent<Collider> ().enabled = false;
						_col.gameObject.GetComponent<HumoidCollision> ().createBloodParticle ();
						Debug.Log ("Char");
						// Characters carry ObjectID on their root, while props carry it on the
						// struck piece's parent; without one the hit is counted but not reported.
						ObjectID objId = _col.transform.root.gameObject.GetComponent<ObjectID> ();
						if (objId) {
							    
								GameplayManager.Instance.onObjectCollided (objId.mObjectType, _col.gameObject.transform.position);
								Debug.Log ("onCharCollision");
				            print (mi_HumansHit);
						}
					
				} else if (_col.gameObject.tag == "FruitBox") {
					
						Debug.Log ("FruitBox");
						// The prop's parent is passed on as the whole object being broken.
						ObjectsHandler.Instance.OnDestroyObject (_col.transform.parent.gameObject);
						ObjectID objID = _col.transform.parent.gameObject.GetComponent<ObjectID> ();
						// A struck piece without a Rigidbody means the prop is still intact, so
						// every child in objChildren is turned into a loose physics piece. Later
						// hits on pieces that already have one skip this.
						if (!_col.gameObject.GetComponent<Rigidbody> ()) {
								GameObject[] objChilds = objID.objChildren;
								// Mass depends on the object type. This call also restarts
								// ObjectID's collider-disable timer.
								float childMass = objID.getMassBasedOnObjectType ();
								foreach (GameObject g_Objs in objChilds) {
										if (!g_Objs.GetComponent<Rigidbody> ())
												g_Objs.AddComponent<Rigidbody> ();
										setMassAndAddColliderForObject (g_Objs, childMass);
								}
						}
						if (objID.mg_Particle)
								objID.mg_Particle.SetActive (true);
						// The struck piece gets an impulse of mf_Force against the goat's
						// direction of travel.
						ApplyForceForColliderObj (mf_Force, _col.gameObject);

						// mb_ISCollided makes GameplayManager hear about each prop once, however
						// many of its pieces are hit later.
						if (!objID.mb_ISCollided) {
								objID.mb_ISCollided = true;
								GameplayManager.Instance.onObjectCollided (objID.mObjectType, _col.gameObject.transform.position);
						}

				} else if (_col.gameObject.tag == "WoodenBox") {
						Debug.Log ("WoodenBox");
						ObjectsHandler.Instance.OnDestroyObject (_col.transform.parent.gameObject);
						ObjectID objID = _col.transform.parent.gameObject.GetComponent<ObjectID> ();
						if (!_col.gameObject.GetComponent<Rigidbody> ()) {
								GameObject[] objChilds = objID.objChildren;
								float childMass = objID.getMassBasedOnObjectType ();
								foreach (GameObject g_Objs in objChilds) {
										if (!g_Objs.GetComponent<Rigidbody> ())
												g_Objs.AddComponent<Rigidbody> ();
										setMassAndAddColliderForObject (g_Objs, childMass);
								}
						}
						if (objID.mg_Particle)
								objID.mg_Particle.SetActive (true);
						// The impulse is not normalized, so it grows with the goat's speed:
						// velocity (0,0,4) gives (0,1,4)×2 = (0,2,8). The struck piece must
						// already have a Rigidbody, either from objChildren or an earlier hit.
						_col.gameObject.rigidbody.drag = 0.5f;
						Vector3 forceDir = Vector3.up + gameObject.rigidbody.velocity;
						_col.gameObject.rigidbody.AddForce (forceDir * 2f, ForceMode.Impulse);
						if (!objID.mb_ISCollided) {
								objID.mb_ISCollided = true;
								GameplayManager.Instance.onObjectCollided (objID.mObjectType, _col.gameObject.transform.position);
						}
				} else if (_col.gameObject.tag == "Cart" || _col.gameObject.tag == "Wheel" || _col.gameObject.tag == "FruitShop") {
						Debug.Log ("Cart FruitShop");
						ObjectsHandler.Instance.OnDestroyObject (_col.transform.parent.gameObject);
						ObjectID objID = _col.transform.parent.gameObject.GetComponent<ObjectID> ();
						if (!_col.gameObject.GetComponent<Rigidbody> ()) {
								GameObject[] objChilds = objID.objChildren;
								float childMass = objID.getMassBasedOnObjectType ();
								foreach (GameObject g_Objs in objChilds) {
										if (!g_Objs.GetComponent<Rigidbody> ())
												g_Objs.AddComponent<Rigidbody> ();
										setMassAndAddColliderForObject (g_Objs, childMass);
								}
						}
						if (objID.mg_Particle)
								objID.mg_Particle.SetActive (true);
						
						// Carts, wheels and fruit shops use a fixed strength of 2 instead of
						// mf_Force.
						ApplyForceForColliderObj (2f, _col.gameObject);

						if (!objID.mb_ISCollided) {
								objID.mb_ISCollided = true;
								GameplayManager.Instance.onObjectCollided (objID.mObjectType, _col.gameObject.transform.position);
						}
				
				} else if (_col.gameObject.tag == "BananaTree") {
						Debug.Log (" BananaTree");
						ObjectsHandler.Instance.OnDestroyObject (_col.transform.parent.gameObject);
						ObjectID objID = _col.transform.parent.gameObject.GetComponent<ObjectID> ();
						if (!_col.gameObject.GetComponent<Rigidbody> ()) {
								GameObject[] objChilds = objID.objChildren;
								float childMass = objID.getMassBasedOnObjectType ();
								foreach (GameObject g_Objs in objChilds) {
										if (!g_Objs.GetComponent<Rigidbody> ())
												g_Objs.AddComponent<Rigidbody> ();
										setMassAndAddColliderForObject (g_Objs, childMass);
								}
						}
						if (objID.mg_Particle)
								objID.mg_Particle.SetActive (true);
						
						ApplyForceForColliderObj (5f, _col.gameObject);
						if (!objID.mb_ISCollided) {
								objID.mb_ISCollided = true;
								GameplayManager.Instance.onObjectCollided (objID.mObjectType, _col.gameObject.transform.position);
						}
				} else if (_col.gameObject.tag == "Fence") {
						Debug.Log (" Fence");
						ObjectsHandler.Instance.OnDestroyObject (_col.transform.parent.gameObject);
						ObjectID objID = _col.transform.parent.gameObject.GetComponent<ObjectID> ();
						if (!_col.gameObject.GetComponent<Rigidbody> ()) {
								GameObject[] objChilds = objID.objChildren;
								float childMass = objID.getMassBasedOnObjectType ();
								foreach (GameObject g_Objs in objChilds) {
										if (!g_Objs.GetComponent<Rigidbody> ())
												g_Objs.AddComponent<Rigidbody> ();
										setMassAndAddColliderForObject (g_Objs, childMass);
								}
						}
						if (objID.mg_Particle)
								objID.mg_Particle.SetActive (true);
						
						ApplyForceForColliderObj (2f, _col.gameObject);
						if (!objID.mb_ISCollided) {
								objID.mb_ISCollided = true;
								GameplayManager.Instance.onObjectCollided (objID.mObjectType, _col.gameObject.transform.position);
						}
				} else if (_col.gameObject.tag == "Pumpkin") {
						Debug.Log (" Pumpkin");
						ObjectsHandler.Instance.OnDestroyObject (_col.transform.parent.gameObject);
						ObjectID objID = _col.transform.parent.gameObject.GetComponent<ObjectID> ();
						if (!_col.gameObject.GetComponent<Rigidbody> ()) {
								GameObject[] objChilds = objID.objChildren;
								float childMass = objID.getMassBasedOnObjectType ();
								foreach (GameObject g_Objs in objChilds) {
										if (!g_Objs.GetComponent<Rigidbody> ())
												g_Objs.AddComponent<Rigidbody> ();
										g_Objs.rigidbody.drag = 0.5f;
										setMassAndAddColliderForObject (g_Objs, childMass);
										// The struck piece is made ten times heavier than its
										// siblings, for example a mass of 1 becomes 10, so it
										// moves less under the impulse below.
										if (g_Objs.GetInstanceID () == _col.gameObject.GetInstanceID()) {
												g_Objs.rigidbody.mass = childMass * 10;
										}
								}
						}
						if (objID.mg_Particle)
								objID.mg_Particle.SetActive (true);
						// The direction is fixed in world space, up and along world forward,
						// whatever way the goat is moving.
						Vector3 forceDir = Vector3.up + Vector3.forward;
						_col.gameObject.rigidbody.AddForce (forceDir * 2.5f, ForceMode.Impulse);
						if (!objID.mb_ISCollided) {
								objID.mb_ISCollided = true;
								GameplayManager.Instance.onObjectCollided (objID.mObjectType, _col.gameObject.transform.position);
						}

				} else if (_col.gameObject.tag == "Cabbage" || _col.gameObject.tag == "RedFlower") {
						print ("Cabbage   RedFlower");
						ObjectsHandler.Instance.OnDestroyObject (_col.transform.parent.gameObject);
						ObjectID objID = _col.transform.parent.gameObject.GetComponent<ObjectID> ();
						if (!_col.gameObject.GetComponent<Rigidbody> ()) {
								GameObject[] objChilds = objID.objChildren;
								float childMass = objID.getMassBasedOnObjectType ();
								foreach (GameObject g_Objs in objChilds) {
										if (!g_Objs.GetComponent<Rigidbody> ())
												g_Objs.AddComponent<Rigidbody> ();
										g_Objs.rigidbody.drag = 0.5f;
										setMassAndAddColliderForObject (g_Objs, childMass);
								}
						}
						if (objID.mg_Particle)
								objID.mg_Particle.SetActive (true);
						Vector3 forceDir = Vector3.up;
						_col.gameObject.rigidbody.AddForce (forceDir * 2.5f, ForceMode.Impulse);
						if (!objID.mb_ISCollided) {
								objID.mb_ISCollided = true;
								GameplayManager.Instance.onObjectCollided (objID.mObjectType, _col.gameObject.transform.position);
						}

				} else if (_col.gameObject.tag == "Grapes") {
						ObjectsHandler.Instance.OnDestroyObject (_col.transform.parent.gameObject);
						ObjectID objID = _col.transform.parent.gameObject.GetComponent<ObjectID> ();
						if (!_col.gameObject.GetComponent<Rigidbody> ()) {
								GameObject[] objChilds = objID.objChildren;
								float childMass = objID.getMassBasedOnObjectType ();
								foreach (GameObject g_Objs in objChilds) {
										if (!g_Objs.GetComponent<Rigidbody> ())
												g_Objs.AddComponent<Rigidbody> ();
										g_Objs.rigidbody.drag = 0.5f;
										setMassAndAddColliderForObject (g_Objs, childMass);
								}
						}
						if (objID.mg_Particle)
								objID.mg_Particle.SetActive (true);
						Vector3 forceDir = Vector3.up;
						_col.gameObject.rigidbody.AddForce (forceDir * 1.5f , ForceMode.Impulse);
						if (!objID.mb_ISCollided) {
								objID.mb_ISCollided = true;
								GameplayManager.Instance.onObjectCollided (objID.mObjectType, _col.gameObject.transform.position);
						}
				} else if (_col.gameObject.tag == "Sunflower") {
						print ("Sunflower");
						ObjectsHandler.Instance.OnDestroyObject (_col.transform.parent.gameObject);
						ObjectID objID = _col.transform.parent.gameObject.GetComponent<ObjectID> ();
						if (!_col.gameObject.GetComponent<Rigidbody> ()) {
								GameObject[] objChilds = objID.objChildren;
								float childMass = objID.getMassBasedOnObjectType ();
								foreach (GameObject g_Objs in objChilds) {
										if (!g_Objs.GetComponent<Rigidbody> ())
												g_Objs.AddComponent<Rigidbody> ();
										g_Objs.rigidbody.drag = 0.5f;
										setMassAndAddColliderForObject (g_Objs, childMass);
								}
						}
						if (objID.mg_Particle)
								objID.mg_Particle.SetActive (true);
						Vector3 forceDir = Vector3.up;
						_col.gameObject.rigidbody.AddForce (forceDir * 2.5f, ForceMode.Impulse);
						if (!objID.mb_ISCollided) {
								objID.mb_ISCollided = true;
								GameplayManager.Instance.onObjectCollided (objID.mObjectType, _col.gameObject.transform.position);
						}

				} else if (_col.gameObject.tag == "Wood") {
						print ("Wood");
						ObjectsHandler.Instance.OnDestroyObject (_col.transform.parent.gameObject);
						ObjectID objID = _col.transform.parent.gameObject.GetComponent<ObjectID> ();

						if (!_col.gameObject.GetComponent<Rigidbody> ()) {
								GameObject[] objChilds = objID.objChildren;
								float childMass = objID.getMassBasedOnObjectType ();
								foreach (GameObject g_Objs in objChilds) {
										if (!g_Objs.GetComponent<Rigidbody> ())
												g_Objs.AddComponent<Rigidbody> ();
										// Wood pieces get lower drag (0.1) than most other props,
										// so they travel further after the strength-10 push below.
										g_Objs.rigidbody.drag = 0.1f;
										setMassAndAddColliderForObject (g_Objs, childMass);


								}
						}
						if (objID.mg_Particle)
								objID.mg_Particle.SetActive (true);

						ApplyForceForColliderObj (10, _col.gameObject);
						if (!objID.mb_ISCollided) {
								objID.mb_ISCollided = true;
								GameplayManager.Instance.onObjectCollided (objID.mObjectType, _col.gameObject.transform.position);
						}
				} else if (_col.gameObject.tag == "Barrel" || _col.gameObject.tag == "Pot") {
						print ("Barrel");
						ObjectsHandler.Instance.OnDestroyObject (_col.transform.parent.gameObject);
						ObjectID objID = _col.transform.parent.gameObject.GetComponent<ObjectID> ();
						if (!_col.gameObject.GetComponent<Rigidbody> ()) {
								GameObject[] objChilds = objID.objChildren;
								float childMass = objID.getMassBasedOnObjectType ();
								foreach (GameObject g_Objs in objChilds) {
										if (!g_Objs.GetComponent<Rigidbody> ())
												g_Objs.AddComponent<Rigidbody> ();
										g_Objs.rigidbody.drag = 0.2f;
										setMassAndAddColliderForObject (g_Objs, childMass);
								}
						}
						if (objID.mg_Particle)
								objID.mg_Particle.SetActive (true);
						// The lift is halved and the goat's velocity is added: velocity (0,0,4)
						// gives (0,0.5,4)×2.5 = (0,1.25,10).
						Vector3 forceDir = Vector3.up * 0.5f + gameObject.rigidbody.velocity;
						_col.gameObject.rigidbody.AddForce (forceDir * 2.5f, ForceMode.Impulse);
						if (!objID.mb_ISCollided) {
								objID.mb_ISCollided = true;
								GameplayManager.Instance.onObjectCollided (objID.mObjectType, _col.gameObject.transform.position);
						}
					
				}
		}


		void setMassAndAddColliderForObject (GameObject _obj, float mass)
		{
				// Callers add a Rigidbody before calling this; the collider is re-enabled so a
				// loose piece can collide on its own.
				Rigidbody rigidBody = _obj.GetComponent<Rigidbody> ();
				rigidBody.mass = mass;
				_obj.GetComponent<Collider> ().enabled = true;
		}

		void ApplyForceForColliderObj (float forceSpeed, GameObject _colObj)
		{
				// The struck piece may lack a Rigidbody if it was not listed in objChildren, so
				// one is added before the force is applied.
				if (!_colObj.GetComponent<Rigidbody> ())
						_colObj.AddComponent<Rigidbody> ();
				_colObj.rigidbody.drag = 0.2f;

				// Example: goat velocity (0,0,10) normalizes to (0,0,−1), so with a strength of 2
				// the impulse is (0,0,−2).
				Vector3 forceDir = -gameObject.rigidbody.velocity.normalized;
				_colObj.rigidbody.AddForce (forceDir * forceSpeed, ForceMode.Impulse);
		} 

		void OnTriggerEnter (Collider _col)
		{
				// The attack reaction applies only when the Character controller is active.
				if (GameplayManager.Instance.mGameContoller != eGAME_CONTROLLER.Character)
						return;
				// Any trigger contact with an object that has a Rigidbody starts Attack1, except
				// RedFlower and Sunflower.
				if (_col.gameObject.GetComponent<Rigidbody> () && _col.gameObject.tag != "RedFlower" && _col.gameObject.tag != "Sunflower") {
						GetComponent<CharacterController> ().Attack1 ();		
				}
		}
		
		void CityThemeCollisionHandler (Collision _col)
		{
				// Ground, static and untagged geometry is ignored so ordinary contact with the
				// level does nothing.
				if (_col.gameObject.tag == "Untagged" || _col.gameObject.tag == "Static" || _col.gameObject.tag == "ground")
						return;
				// Humans are downed as in the default theme, but the counter is not raised, so
				// City levels never start the fail sequence from here.
				if (_col.gameObject.tag == "Character" && _col.gameObject.GetComponent<Animator> ()) {
						_col.gameObject.GetComponent<Animator> ().enabled = false;
						_col.gameObject.GetComponent<Collider> ().enabled = false;
						_col.gameObject.GetComponent<HumoidCollision> ().createBloodParticle ();
						
				} else if (_col.gameObject.tag == "Car") {
						Debug.Log ("Car Collided");
				} else {
						
						ObjectsHandler.Instance.OnDestroyObject (_col.transform.parent.gameObject);
						ObjectID objID = _col.transform.parent.gameObject.GetComponent<ObjectID> ();
						if (!_col.gameObject.GetComponent<Rigidbody> ()) {
								GameObject[] objChilds = objID.objChildren;
								// Every City prop piece gets a mass of 1, without the per-type
								// table or the Car-controller division.
								float childMass = 1;
								foreach (GameObject g_Objs in objChilds) {
										if (!g_Objs.GetComponent<Rigidbody> ())
												g_Objs.AddComponent<Rigidbody> ();
										g_Objs.rigidbody.drag = 0.1f;
										setMassAndAddColliderForObject (g_Objs, childMass);
								}
						}
						if (objID.mg_Particle)
								objID.mg_Particle.SetActive (true);
						Vector3 forceDir = Vector3.up;
						// Every City prop is lifted straight up with a 1.5 impulse, whatever its
						// type or the goat's speed.
						_col.gameObject.rigidbody.AddForce (forceDir * 1.5f, ForceMode.Impulse);
						if (!objID.mb_ISCollided) {
								objID.mb_ISCollided = true;
								GameplayManager.Instance.onObjectCollided (objID.mObjectType, _col.gameObject.transform.position);
						}
						
				}
		}
}
