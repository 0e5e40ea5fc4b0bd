/*
 * On-screen mute button drawn with a legacy GUITexture. Awake restores the saved choice and picks
 * the icon, and a click inside the texture flips the global volume and saves it.
 */
using UnityEngine;


public class mute : MonoBehaviour
{
    public Texture2D Mute;
    public Texture2D Unmute;
		
	void Start ()
    {
	
	}
	
	void Update ()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (guiTexture.HitTest(Input.mousePosition))
            {
                // Any nonzero volume counts as unmuted. Saving 1 for muted and 0 for sound on
                // keeps SoundHandler.Awake in step.
                if (AudioListener.volume != 0)
                {
                    AudioListener.volume = 0;
                    guiTexture.texture = Mute;
                    PlayerPrefs.SetInt("ISSound",1);
                }
                else
                {
                    AudioListener.volume = 1;
                    guiTexture.texture = Unmute;
                    PlayerPrefs.SetInt("ISSound",0);
                }
            }
        }
	}

    void Awake()
    {
        if(PlayerPrefs.GetInt("ISSound")==0)
        {
            AudioListener.volume = 1;
            guiTexture.texture = Unmute;
        }
        else
        {
            AudioListener.volume = 0;
            guiTexture.texture = Mute;
        }
    }
}
