/*
 * A walking enemy that moves straight toward the object named Cube each physics step and flips its
 * sprite to face the way it moves. Its speed is set by PlayerStatus previouslv. A Bullet trigger
 * destroys it with an explosion and a chance of dropping a coin.
 */
using UnityEngine;

public class Enemy_Type1_Script : MonoBehaviour
{
    private GameObject player;
    private bool facingRight;
    public float runningSpeed;
    public Rigidbody2D rb2d;
    public GameObject coin;
    public GameObject explosion;
    private PlayerStatus reference;

    private void Awake()
    {
        player = GameObject.Find("Cube");
        reference = GameObject.Find("PlayerStatus").GetComponent<PlayerStatus>();
    }

    private void FixedUpdate()
    {
        // Levels 1 to 3 give 0.135, 0.16 and 0.2 units per step. Any other level keeps the last
        // value, starting with the Inspector value.
        if(reference.previouslv == 1)
        {
            runningSpeed = 0.135f;
        }
        else if(reference.previouslv == 2)
        {
            runningSpeed = 0.16f;
        }
        else if (reference.previouslv == 3)
        {
            runningSpeed = 0.2f;
        }
        float x = player.transform.position.x - transform.position.x;
        float y = player.transform.position.y - transform.position.y;
        Vector2 movement = new Vector2(x, y);
        // Normalizing makes the step length independent of distance to the player.
        movement /= movement.magnitude;
        transform.Translate(movement * runningSpeed);
        // facingRight is true while moving left. The x scale is negated once per change of
        // direction, and there is no flip when movement.x is exactly 0.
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
            float randomNumber = Random.Range(0f, 100f);
            // Range(0f, 100f) includes both ends, so a coin drops about 24% of the time.
            if (randomNumber <= 24)
            {
                Instantiate(coin, transform.position, Quaternion.identity);
            }
            Instantiate(explosion, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
            
    }
}
