using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioSource Music;
    public AudioSource FxAudio;
    public AudioClip[] clip;

    private bool inGamePlayed;

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

	// Use this for initialization
	void Awake ()
    {
        // clip[0] is the menu track and clip[1] the game track, so clip needs at least two
        // entries.
        Music.clip = clip[0];
        Music.Play();
        Music.loop = true;
	}

    void Start()
    {
        // Survives scene loads, so the music switch is done in OnLevelWasLoaded.
        DontDestroyOnLoad(gameObject);
    }

    void OnLevelWasLoaded(int level)
    {
        //Cuando se carga el nivel, si el nivel es diferente a Main menú se pone música de acción
        if (Application.loadedLevelName != "MainMenu" && Application.loadedLevelName != "Logo" && !inGamePlayed)
        {
            Music.clip = clip[1];
            Music.Play();
            inGamePlayed = true;
            Music.loop = true;
            print("Entra en game");
        }
        else if(Application.loadedLevelName == "MainMenu" || Application.loadedLevelName == "Logo")
        {
            //Si el nivel es el menú principal se pone la música menú
            if (inGamePlayed)
            {
                Music.clip = clip[0];
                Music.Play();
                inGamePlayed = false;
                Music.loop = true;
                print("Entra en menu");
            }
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
        SetVolumen();
	}

    void SetVolumen()
    {
        // Volumes are reread each frame from the PlayerPrefs keys that OptionManager writes.
        Music.volume = PlayerPrefs.GetFloat("Music", 0.8f);
        FxAudio.volume = PlayerPrefs.GetFloat("SoundFx", 0.8f);
    }
}
