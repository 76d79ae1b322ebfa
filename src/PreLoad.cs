/*
 * Waits time seconds after Start, then loads the scene named in Scene.
 */
using UnityEngine;
using System.Collections;

public class PreLoad : MonoBehaviour
{
    public float time;
    public string Scene;
	
	void Start () 
	{
        StartCoroutine(WaitAndLoad(time));
	}

    IEnumerator WaitAndLoad(float time)
    {
        yield return new WaitForSeconds(time);

        Application.LoadLevel(Scene);
    }
}
