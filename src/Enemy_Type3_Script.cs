/*
 * An enemy that walks toward Cube at a fixed 0.13 units per physics step and flips to face the way
 * it moves. Each Bullet hit advances the Animator's Damaged integer. The fourth hit drops a coin,
 * spawns an explosion and destroys it.
 */
using UnityEngine;

public class Enemy_Type3_Script : MonoBehaviour
{
    private GameObject player;
    private bool facingRight;
    private float runningSpeed;
    public Rigidbody2D rb2d;
    public GameObject coin;
    public GameObject explosion;
    /// <summary>
    /// Hits taken. It is compared with 4 by equality, so hits after the fourth before removal do
    /// nothing.
    /// </summary>
    private int counter;
    private Animator ani;

    private void Awake()
    {
        player = GameObject.Find("Cube");
        counter = 0;
        runningSpeed = 0.13f;
        ani = GetComponent<Animator>();
    }

    private void FixedUpdate()
    {
        float x = player.transform.position.x - transform.position.x;
        float y = player.transform.position.y - transform.position.y;
        Vector2 movement = new Vector2(x, y);
        movement /= movement.magnitude;
        transform.Translate(movement * runningSpeed);
        // facingRight is true while moving left, and the x scale is negated once per change of
        // horizontal direction.
        if (movement.x < 0.0f && !facingRight)
        {
            facingRight = true;
            Vector2 theScale = transform.localScale;
            theScale.x *= -1;
            transform.localScale = theScale;
        }

        if (movement.x > 0.0f && facingRight)
        {
            facingRight = false;
            Vector2 theScale = transform.localScale;
            theScale.x *= -1;
            transform.localScale = theScale;
        }
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Bullet"))
        {
            counter += 1;
            ani.SetInteger("Damaged", counter);
            if (counter == 4)
            {
                float randomNumber = Random.Range(0f, 100f);
                // Range(0f, 100f) includes both ends, so the coin drop is about 99% likely.
                if (randomNumber <= 99)
                {
                    Instantiate(coin, transform.position, Quaternion.identity);
                }
                Instantiate(explosion, transform.position, Quaternion.identity);
                Destroy(gameObject);
            }
        }
            
    }
}
