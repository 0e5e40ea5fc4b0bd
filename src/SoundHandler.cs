/*
 * Central player for sound effects, reached through the static Instance. Most clips go through one
 * shared source as one-shots, so they can overlap. Achievements use their own source so they can
 * be stopped alone. Awake also applies the saved mute choice to the global listener volume.
 */
using UnityEngine;

public class SoundHandler : MonoBehaviour {
	public static SoundHandler Instance;
	public AudioSource mAudioSource;
	public AudioSource mGoatWalkSource;
	public AudioSource mAchievementSound;

	public AudioClip  mButtonClick;
	public AudioClip  mOnHitClip;
	public AudioClip  mWalkSound;
    public AudioClip  mGoatNoise;

    public AudioClip mHitSteel;
    public AudioClip mHitBox;
    public AudioClip mHitWood;
    public AudioClip mHitTrafficLight;
    public AudioClip mAchievementClip;
    public AudioClip charclip;


	void Awake()
	{
		// Each Awake overwrites Instance, so if there are several handlers, the last one to wake
		// wins.
		Instance = this;

        // A missing key reads as 0, so sound starts on; any nonzero value mutes, which matches
        // what the mute toggle stores.
        if(PlayerPrefs.GetInt("ISSound") == 0)
            AudioListener.volume = 1f;
        else
            AudioListener.volume = 0f;

    }
	
	public void PlayButtonClick()
    {
		mAudioSource.PlayOneShot(mButtonClick);
	}
	
	public void PlayOnHitObjects()
    {
		mAudioSource.PlayOneShot(mOnHitClip);
	}

	public void PlayGoatWalkSound(bool PlaySound)
    {
		if(PlaySound && !mGoatWalkSource.isPlaying)
		{
			mGoatWalkSource.clip = mWalkSound;
			mGoatWalkSource.loop = true;
			mGoatWalkSource.Play();
		}
		else if(!PlaySound)
		{
			mGoatWalkSource.Stop();
		}
	}
	
	public void PlayGoatMakingNoise ()
    {
        mAudioSource.PlayOneShot(mGoatNoise);
    }

    public void PlayHitSteel()
    {
        mAudioSource.PlayOneShot(mHitSteel);
    }

    public void PlayHitBox()
    {
        mAudioSource.PlayOneShot(mHitBox);
    }

    public void PlayHitWood()
    {
        mAudioSource.PlayOneShot(mHitWood);
    }

    public void PlayCharclip() {
        mAudioSource.PlayOneShot(charclip);
    }

    public void PlayHitTRafficLight()
    {
        mAudioSource.PlayOneShot(mHitTrafficLight);
    }

    public void PlayAchievementSound(bool isPlay)
    {
        if(isPlay)
        {
            mAchievementSound.PlayOneShot(mAchievementClip);
        }
        else
        {
            mAchievementSound.Stop();
        }
        
    }
}
