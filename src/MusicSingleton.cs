/*
 * Keeps one music player alive across scene loads. The first instance becomes the shared one and
 * plays. Any later instance hands its clip and volume to the shared player if the clip differs,
 * restarting playback, and then destroys itself.
 */
using UnityEngine;

public class MusicSingleton : MonoBehaviour
{
	void Awake()
	{
		if (instance != null && instance != this)
		{

			if (instance.GetComponent<AudioSource>().clip != GetComponent<AudioSource>().clip)
			{
				instance.GetComponent<AudioSource>().clip = GetComponent<AudioSource>().clip;
				instance.GetComponent<AudioSource>().volume = GetComponent<AudioSource>().volume;
				instance.GetComponent<AudioSource>().Play();
			}
			
			Destroy(this.gameObject);
			return;
		}
		else
		{
			instance = this;
            GetComponent<AudioSource>().Play();
		}
		DontDestroyOnLoad(this.gameObject);
	}
	
	public void Pause()
	{
		if (instance != null)
		{
            // Acts on this object's AudioSource, so callers go through Instance to reach the
            // persistent player.
            GetComponent<AudioSource>().Stop();
		}
	}
    public void PlayMusic()
    {
        if (instance != null)
        {
            GetComponent<AudioSource>().Play();
        }
    }

	private static MusicSingleton instance = null;
	public static MusicSingleton Instance
	{
        get
        {
            return instance;
        }
	 
	}
}
