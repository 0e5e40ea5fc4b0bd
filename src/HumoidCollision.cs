/*
 * Downs a struck human: it switches on a ragdoll if one exists, spawns a blood effect half a unit
 * above it, and reports the hit for scoring. The object is destroyed five seconds later.
 */
using UnityEngine;

public class HumoidCollision : MonoBehaviour
{

	public GameObject BloodParticle;
	GameObject _bloodParticle;

	// Use this for initialization
	void Start ()
	{
	}

	public void createBloodParticle ()
	{
		if (GetComponent<RagdollController> ())
			GetComponent<RagdollController> ().EnableRagdoll ();
		
		_bloodParticle = Instantiate (BloodParticle) as GameObject;
		_bloodParticle.transform.parent = transform;
		
		// The effect is parented first, so it moves and is destroyed along with the human.
		_bloodParticle.transform.position = new Vector3 (transform.position.x, transform.position.y + 0.5f, transform.position.z);

		Debug.Log ("blood" + _bloodParticle.transform.position);
		GameplayManager.Instance.ScoringForCarAndHumanHit (false);

		Invoke ("deleteHumoid", 5f);

	}

	void deleteHumoid ()
	{
		Destroy (gameObject);
	}

	// Update is called once per frame
	void Update ()
	{
		
	}
}
