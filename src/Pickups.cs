/*
 * Moves a pickup container sideways toward the player until it breaks. ReceiveDamage counts the
 * break in GlobalGame.Garbages and sets isBroken, whose setter spawns one random entry of items at
 * this position and plays the Hit animation. The pickup is in GlobalGame.currentPickups while
 * enabled, and it leaves the list on disable or when hit. DestroyPick or entering an EndStage
 * trigger destroys it.
 */
using UnityEngine;

public class Pickups : MonoBehaviour
{
    public float speed;
    public Enums.Dir direction;
    private SkeletonAnimation ske;
    public bool isBrokenR;
    
    public bool isBroken
    {
        get { return isBrokenR; }
        // Each assignment of true spawns another item and replays Hit, even if the pickup is
        // already broken; false only clears the flag.
        set
        {
            isBrokenR = value;

            if (isBrokenR)
            {
               CreateItem();
               Hit();
            }
            
        }
    }

    public GameObject[] items;

    //On destroy object se remueve de la lista, cuando esta es vista por la camara se agrega
    void OnEnable()
    {
        GlobalGame.currentPickups.Add(this);
    }

    void OnDisable()
    {
        GlobalGame.currentPickups.Remove(this);
    }

    void Awake()
    {
        ske = gameObject.GetComponent<SkeletonAnimation>();
    }

    void Start()
    {
        //Determina la dirección dependiendo la posición del player
        if (transform.position.x < GlobalGame.Player.transform.position.x && direction != Enums.Dir.Right)
        {
            direction = Enums.Dir.Right;
        }
        else if (transform.position.x > GlobalGame.Player.transform.position.x && direction != Enums.Dir.Left)
        {
            direction = Enums.Dir.Left;
        }
    }

	void FixedUpdate () 
	{
        if (isBroken) return;
        //Reversa la escala dependiendo la dirección
        if ((direction == Enums.Dir.Left && transform.localScale.x > 0) ||
            (direction == Enums.Dir.Right && transform.localScale.x < 0))
        {
            transform.localScale = new Vector3(transform.localScale.x * -1f, transform.localScale.y, transform.localScale.z);
        }

        if (!isBroken)
        {
            int x = direction == Enums.Dir.Left ? -1 : 1;
            float itemY = transform.position.y;
            Vector3 move = new Vector3(transform.position.x + (speed * x), itemY, transform.position.z);
            // Moves 2 × smoothDeltaTime of the way to a point speed units ahead, so speed 3 and a
            // 0.02 s frame give 0.12 units per step.
            transform.position = Vector3.Lerp(transform.position, move, 2f * Time.smoothDeltaTime);
        }
	}

    public void ReceiveDamage()
    {
        //Analytic data
        Analytics.ReportEvent("GameEvent", "Player break trash can");
        GlobalGame.Garbages++;

        isBroken = true;
    }

    void Hit()
    {
        GlobalGame.currentPickups.Remove(this);
        ske.AnimationName = "Hit";
    }

    public void DestroyPick()
    {
        Destroy(gameObject);
    }

    void CreateItem()
    {
        int index = Random.Range(0, items.Length);

        GameObject item = Instantiate(items[index]);

        item.transform.position = transform.position;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "EndStage")
        {
            Destroy(gameObject);
        }
    }
}
