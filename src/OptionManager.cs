using UnityEngine;

public class OptionManager : MonoBehaviour
{
    public bool UseVibration;

    public UISlider Music;
    public UISlider FxSound;
    public UIToggle Vibration;

    void OnDisable()
    {
        //Analytic data
        Analytics.ReportEvent("Settings", "Music volume: " + Music.value);
        Analytics.ReportEvent("Settings", "FxSound volume: " + FxSound.value);
    }

    // Use this for initialization
    void Start ()
    {
        SetOptions();
	}

    void Update()
    {
        WriteOptions();
    }

    /// <summary>
    /// Loads the saved settings into the widgets; the defaults are 0.8 for both volumes and
    /// vibration on.
    /// </summary>
    void SetOptions()
    {
        //Setea y lee los datos de Playerprefs
        //Cada sonido tiene un valor, Music es la música y FxSound son los efectos de sonido(ya sea del array especiales o individuales)
        Music.value =  PlayerPrefs.GetFloat("Music", 0.8f);
        FxSound.value =  PlayerPrefs.GetFloat("SoundFx", 0.8f);

        // The vibration toggle is read and written only when UseVibration is set.
        if (UseVibration)
        {
            if (PlayerPrefs.GetInt("Vibration", 1) == 1)
            {
                Vibration.value = true;
            }
            else
            {
                Vibration.value = false;
            }
        }
    }

    void WriteOptions()
    {
        // Written every frame, so SoundManager and ChangeVolumenFx, which read the same keys,
        // follow the sliders at once.
        PlayerPrefs.SetFloat("Music", Music.value);
        PlayerPrefs.SetFloat("SoundFx", FxSound.value);

        if (UseVibration)
        {
            if (Vibration.value)
            {
                PlayerPrefs.SetInt("Vibration", 1);
            }
            else
            {
                PlayerPrefs.SetInt("Vibration", 0);
            }
        }
    }
}
