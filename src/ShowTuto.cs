/*
 * Drives the tutorial, game-over and resurrection UI from GlobalGame events, subscribed only while
 * enabled. On game over, it waits 0.25 s and then shows the game-over object for 1.25 s. After
 * that it brings the tutorial back and clears isStarted and isGameOver. Resurrection sets
 * isResurrecting on its start event and clears it 3.2 s after its end event.
 */
using UnityEngine;
using System.Collections;

public class ShowTuto : MonoBehaviour
{
    public GameObject tuto;
    public GameObject gameOver;
    public GameObject hud;

	void Start ()
    {
        Analytics.ReportEvent("Game State", "First Play");
        GlobalGame.isStarted = false;
        GlobalGame.isGameOver = false;
	}

    void OnEnable()
    {
        GlobalGame.OnInit += Init;
        GlobalGame.OnGameOver += Over;
        GlobalGame.OnStartResurrection += HideHud;
        GlobalGame.OnEndResusrrection += ShowHud;
    }

    void OnDisable()
    {
        GlobalGame.OnInit -= Init;
        GlobalGame.OnGameOver -= Over;
        GlobalGame.OnStartResurrection -= HideHud;
        GlobalGame.OnEndResusrrection -= ShowHud;
    }

    void Init()
    {
        //Se muestra el tuto al iniciar la partida
        tuto.SetActive(!GlobalGame.isStarted);
    }

    void Over()
    {
        //Llamando la corrutina espera un tiempo
        StartCoroutine(WaitGameOver());
    }

    IEnumerator WaitGameOver()
    {
        //Cuando es gameover espera hasta mostrar el mensaje 
        yield return new WaitForSeconds(0.25f);
        gameOver.SetActive(true);
        tuto.SetActive(false);
        //Analytic data
        Analytics.ReportEvent("Game State", "GameOver | Score: " + GlobalGame.Score);

        yield return new WaitForSeconds(1.25f);
        gameOver.SetActive(false);
        tuto.SetActive(true);
        // The flags are reset only here, so the game-over state lasts the full 1.5 s.
        GlobalGame.isStarted = false;
        GlobalGame.isGameOver = false;
    }

    void ShowHud()
    {
        StartCoroutine(WaitToEndReusurrection());
    }

    void HideHud()
    {
        //Analytic data
        Analytics.ReportEvent("Game State", "Replay");

        GlobalGame.isResurrecting = true;
     }

    IEnumerator WaitToEndReusurrection()
    {
        yield return new WaitForSeconds(3.2f);
        GlobalGame.isResurrecting = false;
    }

    void Update ()
    {
    }
}
