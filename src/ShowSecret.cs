using UnityEngine;

public class ShowSecret : MonoBehaviour
{
    public GameObject msg;

    private bool isShowed;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        // The message is shown once, on the first frame x passes 500; isShowed blocks repeats.
        if (transform.position.x > 500f && !isShowed)
        {
            ShowMsg();
        }
	}

    public void ShowMsg()
    {
        isShowed = true;
        msg.SetActive(true);
    }
}
