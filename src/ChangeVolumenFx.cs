using UnityEngine;

public class ChangeVolumenFx : MonoBehaviour
{
    public AudioSource[] audioFx;

	void OnEnable ()
    {
          
	}

    void OnDisable()
    {
        
    }

	void Start ()
    {
        
	}

    /// <summary>
    /// Sounds are muted while the renderer is seen by no camera.
    /// </summary>
    void OnBecameVisible()
    {
        DesMute();
    }

    void OnBecameInvisible()
    {
        Mute();
    }

    void LateUpdate()
    {
        //El volumen de cada sonido es igual que el volumen de SoundFx en la base de datos
        foreach (AudioSource i in audioFx)
        {
            // Each frame caps every source at the saved SoundFx volume (default 0.8); it only
            // lowers, never raises.
            if(i.volume > PlayerPrefs.GetFloat("SoundFx", 0.8f))
            {
                i.volume = PlayerPrefs.GetFloat("SoundFx", 0.8f);
            }
        }
    }

    void Mute()
    {
        foreach (AudioSource i in audioFx)
        {
            i.mute = true;
        }
    }

    void DesMute()
    {
        foreach (AudioSource i in audioFx)
        {
            i.mute = false;
        }
    }
}
