/*
 * Controls a fired arrow. It removes rb after 7 s or on touching an Enemy, and tints the sprite
 * with the PlayerStatus rainbow hue while counter exceeds threshold.
 */
using UnityEngine;

public class Destroy_Arrows : MonoBehaviour
{
    public GameObject rb;
    private PlayerStatus reference;
    void Start()
    {
        Invoke("destroy",7);
        reference = GameObject.Find("PlayerStatus").GetComponent<PlayerStatus>();
    }
    void Update()
    {
        // Above threshold the sprite hue follows rainbow. Otherwise it is reset to white.
        if (reference.counter > reference.threshold)
        {
            // rainbow is used as the hue, which Color.HSVToRGB reads in the range 0 to 1.
            Color color = Color.HSVToRGB(reference.rainbow, 1, 1);
            gameObject.GetComponent<SpriteRenderer>().color = color;
        }
        else
        {
            gameObject.GetComponent<SpriteRenderer>().color = new Color(1,1,1);
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.CompareTag("Enemy"))
            Destroy(rb);
    }

    void destroy()
    {
        Destroy(rb);
    }
}
