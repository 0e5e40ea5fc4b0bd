/*
 * Keeps a non-player goat cycling through random idle clips until the player hits it, then turns
 * it into a rag doll. Each chosen clip starts a coroutine that waits almost its full length and
 * picks the next one. A hit removes the Animation component and lets every child rigidbody fall
 * under physics with an impulse.
 */
using UnityEngine;
using System.Collections;

public class EnemyGoatCharacter : MonoBehaviour {

    [SerializeField]
    private AnimationClip idleAnimation1, idleAnimation2, idleAnimation3, idleAnimation4, idleAnimation5, eatAnimtion, roarAniamtion
        , deathAniamtion;

    [SerializeField]
    private float mf_Idle1Speed, mf_Idle2Speed, mf_Idle3Speed, mf_Idle4Speed, mf_Idle5Speed, mf_EatSpeed, mf_RoarSpeed , mg_DeathSpeed;

    [SerializeField]
    private Animation m_Animtion;

	[SerializeField]
	private int mi_GoatID = 1;

    [SerializeField]
    private Collider _boxCollider;
    public bool mb_IsCollided;

    void Start()
    {
        // Child bodies start kinematic so the rig follows the animation rather than physics.
        disableRagDoll();
        changeAnimation();

    }

    private void disableRagDoll()
    {
        Rigidbody[] rigidbodys = GetComponentsInChildren<Rigidbody>();

        foreach (Rigidbody r in rigidbodys)
        {
            r.isKinematic = true;
        }
    }
    private void enableRagDoll(Vector3 force)
    {
        // The body collider is turned off so the loose limbs, not the box, take further contacts.
        _boxCollider.enabled = false;
        Rigidbody[] rigidbodys = GetComponentsInChildren<Rigidbody>();
        foreach (Rigidbody r in rigidbodys)
        {
            r.isKinematic = false;
            // Each child body gets ten times the passed force as an impulse: force (1, 0, 0) gives
            // every limb 10 units.
            r.AddForce(force * 10.0f, ForceMode.Impulse);
        }
    }

    #region Animation Handling...

    void changeAnimation()
    {
        if (m_Animtion == null)
            return;
        // Integer Random.Range excludes 7, so all seven cases 0..6 can be chosen.
        int animationIndex = Random.Range(0, 7);

        AnimationClip animationClipToPlay = idleAnimation1;
        float speed = 1.0f;

        switch (animationIndex)
        {
            case 0:
                animationClipToPlay = idleAnimation1;
                speed = mf_Idle1Speed;
                break;
            case 1:
                animationClipToPlay = idleAnimation2;
                speed = mf_Idle2Speed;
                break;
            case 2:
                animationClipToPlay = eatAnimtion;
                speed = mf_EatSpeed;
                break;
            case 3:
                animationClipToPlay = roarAniamtion;
                speed = mf_RoarSpeed;
                break;
            case 4:
                animationClipToPlay = idleAnimation3;
                speed = mf_Idle3Speed;
                break;
            case 5:
                animationClipToPlay = idleAnimation4;
                speed = mf_Idle4Speed;
                break;
            case 6:
                animationClipToPlay = idleAnimation5;
                speed = mf_Idle5Speed;
                break;

        }

        m_Animtion.CrossFade(animationClipToPlay.name, 0.25f);
        m_Animtion[animationClipToPlay.name].speed = speed;

        StartCoroutine(animationHandlerCoroutiune(animationClipToPlay));
    }

    IEnumerator animationHandlerCoroutiune(AnimationClip animationClipToPlay)
    {
        // Starts the next clip 0.15 seconds before this one ends: a 2-second clip hands over at
        // 1.85 seconds, and the 0.25-second crossfade blends the two.
        yield return new WaitForSeconds(animationClipToPlay.length - 0.15f);

        changeAnimation();

    }

    #endregion

    #region Collided wiith player...

    public void OnCollidedWithPlayer(Vector3 force) 
    {
        StopCoroutine("animationHandlerCoroutiune");
        if (!mb_IsCollided)
            GameplayManager.Instance.ScoringForGoatCollsion();
        mb_IsCollided = true;
        if(m_Animtion)
        {
			// With the Animation component gone, nothing poses the bones any more, so the rag-doll
			// physics moves them.
			Destroy(m_Animtion);
        }
      
        enableRagDoll(force);
    }
    #endregion

}
