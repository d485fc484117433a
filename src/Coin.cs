/*
 * A collectible that is pulled toward the player while the player is inside its trigger. It adds
 * one gold on collision and removes itself 0.2 s later, or after 7 s if it is never touched.
 */
using UnityEngine;

public class Coin : MonoBehaviour
{
    Vector3 pos;
    PlayerStatus reference;
    private void Awake()
    {
        reference = GameObject.Find("PlayerStatus").GetComponent<PlayerStatus>();
        Invoke("Destroy", 7);
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.collider.CompareTag("Player"))
        {
            GetComponent<AudioSource>().Play();
            reference.gold+=1;
            Invoke("Destroy", 0.2f);
        }
    }

    void OnTriggerStay2D(Collider2D col)
    {
        if (col.CompareTag("Player"))
        {
            Vector2 dir = new Vector2(col.transform.position.x, col.transform.position.y) - (Vector2)transform.position;
            dir = dir / dir.magnitude;
            // Moves 0.5 units straight toward the player on each stay callback.
            transform.Translate(dir * 0.5f);
        }
    }
    void Destroy()
    {
        Destroy(gameObject);
    }
}
