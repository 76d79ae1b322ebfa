using UnityEngine;

/// <summary>
/// HUD for the player: one toggle per life and per bullet, score and best labels, and the first-aid
/// kit icon.
/// </summary>
public class LifeCounter : MonoBehaviour
{
    [Header("Lifes")]
    public UIToggle[] lifeToggles;
    [Header("Bullets")]
    public UIToggle[] bulletToggles;
    [Header("Score")]
    public UILabel scoreLab;
    [Header("Best")]
    public UILabel bestLab;
    [Header("FirstAidsKits")]
    public GameObject firstAidskits;

    void OnEnable()
    {
        // Subscribed while enabled and removed in OnDisable, so a disabled HUD gets no calls from
        // the static GlobalGame events.
        GlobalGame.OnChangeLife += ChangeLife;
        GlobalGame.OnChangeBullet += ChangeBullet;
    }

    void OnDisable()
    {
        GlobalGame.OnChangeLife -= ChangeLife;
        GlobalGame.OnChangeBullet -= ChangeBullet;
    }

	void Start ()
    {
        //Cuando inicia se muestran los valoes
        ChangeLife();
        // The events fire only on later changes, so Start draws the starting values once.
        ChangeBullet();
	}
	
	void Update ()
    {
        //Actualiza el score
        scoreLab.text = GlobalGame.Score.ToString();
        bestLab.text = GlobalGame.Best.ToString();
        // firstAidsKits is used as a bool here; the icon shows only while it is true.
        firstAidskits.SetActive(GlobalGame.Player.firstAidsKits);
	}

    //Cuando cambie las vidas o objetos se muestra un efecto 
    void ChangeLife()
    {
        //Si la vida actual es mayor a 0 es true y esta prendido de lo contrario esta apagado
        for (int i = 0; i < lifeToggles.Length; i++)
        {
            // Toggle i is on while currentLife > i, e.g. 2 lives with 3 toggles lights toggles 0
            // and 1; lives beyond the array length are not shown.
            if (GlobalGame.Player.currentLife > i)
            {
                lifeToggles[i].value = true;
            }
            else
            {
                lifeToggles[i].value = false;
            }
        }
    }

    //Muestra las balas
    void ChangeBullet()
    {
        for (int i = 0; i < bulletToggles.Length; i++)
        {
            if (GlobalGame.Player.currentBullets > i)
            {
                bulletToggles[i].value = true;
            }
            else
            {
                bulletToggles[i].value = false;
            }
        }
    }
}
