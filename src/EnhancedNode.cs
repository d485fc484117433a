/*
 * A fired node that hits twice. It is removed after seven seconds, switches to the small sprite on
 * its first enemy contact, and is destroyed on the second. While fever is active it takes its tint
 * from the rainbow hue in PlayerStatus.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnhancedNode : MonoBehaviour
{
    public GameObject rb;
    PlayerStatus reference;

    private bool hit;
    public Sprite small;
    public Sprite BIG;


    void Start()
    {
        // Timed removal, so a node that never reaches a second hit is still destroyed after 7
        // seconds.
        Invoke("destroy",7f);
        reference = GameObject.Find("PlayerStatus").GetComponent<PlayerStatus>();
        hit = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(reference.counter > reference.threshold)
        {
            Color c = Color.HSVToRGB(reference.rainbow,1.0f,1.0f);
            GetComponent<SpriteRenderer>().color = c;
        }
        else
        {
            GetComponent<SpriteRenderer>().color = new Color(1.0f,1.0f,1.0f);
        }
        if(hit)
        {
            GetComponent<SpriteRenderer>().sprite = small;
        }
        else
        {
            GetComponent<SpriteRenderer>().sprite = BIG;
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {

        if(col.CompareTag("Enemy"))
        {
            if(!hit)
            {
                hit = true;
            }
            else
            {
                // This destroys rb, which need not be this GameObject, so rb must reference the
                // object that should disappear.
                Destroy(rb);
            }
        }
    }

    void destroy()
    {
        Destroy(rb);
    }
}
