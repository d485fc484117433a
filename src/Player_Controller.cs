/*
 * Moves the player with WASD on each physics step, faster during fever, and handles damage. Enemy
 * contact or a BulletHell trigger makes the player invincible and blinking for 1.5 seconds, then
 * runs takeDamage. That coroutine either spends a charged shield or removes half a heart from the
 * icon row under PlayerStatus. Losing the last heart loads GameOver.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Player_Controller : MonoBehaviour
{
    private Rigidbody2D rb;
    public float runningSpeed;
    public GameObject halfHealth;

    private SpriteRenderer sr;
    private GameObject uis;

    private bool facingright;
    PlayerStatus reference;
    private void Awake()
    {
        rb = GetComponent<Rigidbody2D>();        
        reference = GameObject.Find("PlayerStatus").GetComponent<PlayerStatus>();
        sr = GetComponent<SpriteRenderer>();
        uis = GameObject.Find("PlayerStatus");
        
    }

    // Update is called once per frame
    void Update()
    {
        // While invincible, alpha flips between 0 and 1 every frame, which makes the sprite blink.
        // ExitInvincible ends this.
        if (reference.invincible)
        {
            if (sr.color.a == 1)
            {
                sr.color = new Color(1f, 1f, 1f, 0f);
            }
            else
            {
                sr.color = new Color(1f, 1f, 1f, 1f);
            }

        }
        else
        {
            sr.color = new Color(1f, 1f, 1f, 1f);
            
        }

    }
    void FixedUpdate()
    {
        // The player moves 0.25 units per physics step during fever and 0.15 otherwise.
        if(reference.counter > reference.threshold)
        {
            runningSpeed = 0.25f;
        }
        else
        {
            runningSpeed = 0.15f;
        }
        if(Input.GetKey(KeyCode.W))
        {
            transform.Translate(Vector3.up * runningSpeed);
        }
        if (Input.GetKey(KeyCode.S))
        {
            transform.Translate(Vector3.down * runningSpeed);
        }
        if (Input.GetKey(KeyCode.A))
        {
            transform.Translate(Vector3.left * runningSpeed);
            // A and D flip localScale.x only when the direction changes, tracked by facingright,
            // so holding a key does not flip the sprite every step.
            if(facingright == false)
            {
                facingright = true;
                Vector2 theScale = transform.localScale;
                theScale.x *= -1;
                transform.localScale = theScale;
            }
        }
        if (Input.GetKey(KeyCode.D))
        {
            transform.Translate(Vector3.right * runningSpeed);
            if (facingright)
            {
                facingright = false;
                Vector2 theScale = transform.localScale;
                theScale.x *= -1;
                transform.localScale = theScale;
            }
        }
    }

    void OnCollisionStay2D(Collision2D col)
    {
        // This fires on every physics step while the player touches an enemy, so the invincible
        // flag is what limits damage to once per 1.5 seconds.
        if (col.collider.CompareTag("Enemy") & !reference.invincible)
        {
            reference.invincible = true;
            Invoke("ExitInvincible", 1.5f);
            // Knockback points away from the enemy. For example, enemy at (1, 0) and player at (0,
            // 0) gives (1, 0), which is negated and normalized to (-1, 0), so velocity becomes
            // (-50, 0) until ResetVelocity zeroes it 0.15 s later.
            Vector2 forceDirection = new Vector2(col.collider.transform.position.x - transform.position.x, col.collider.transform.position.y - transform.position.y);
            forceDirection = -forceDirection;
            forceDirection = forceDirection / forceDirection.magnitude;     // normalize
            rb.velocity = forceDirection * 50;

            
            // Only this path lowers the health float. The heart icons are updated separately by
            // takeDamage.
            reference.health -= 0.5f;
            StartCoroutine(takeDamage());
            Invoke("ResetVelocity",0.15f);
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // A BulletHell hit grants the same invincibility and icon damage, but gives no knockback.
        if (col.CompareTag("BulletHell") & !reference.invincible)
        {
            reference.invincible = true;
            Invoke("ExitInvincible", 1.5f);
            StartCoroutine(takeDamage());
            
        }
    }

    void ExitInvincible()
    {
        reference.invincible = false;
    }

    void ResetVelocity()
    {
        rb.velocity = new Vector2(0f,0f);
    }

    IEnumerator takeDamage()
    {
        // A charged shield absorbs the hit when it has 10 banked hits and upgrade_s is set. The
        // count resets, the Shield object is removed, and no heart is lost.
        if (reference.shieldCount >= 10 && reference.upgrade_s == true)
        {
            reference.shieldCount = 0;
            Destroy(GameObject.FindWithTag("Shield"));
            yield break;
        }
        StartCoroutine(Shake(0.5f));
        // Hearts are lost in halves. The last full heart is replaced by a half heart at the same
        // position. If a half heart already exists, it is removed instead, and if no full heart
        // remains the game ends.
        if (GameObject.FindWithTag("HalfHealth") == null)   // if there isn't any half health
        {
            GameObject[] AllHealthObjects = GameObject.FindGameObjectsWithTag("Health");
            GameObject hp = Instantiate(halfHealth, GameObject.Find("PlayerStatus").transform);
            hp.transform.position = AllHealthObjects[AllHealthObjects.Length - 1].transform.position;
            Destroy(AllHealthObjects[AllHealthObjects.Length - 1]);
        }

        else
        {
            Destroy(GameObject.FindWithTag("HalfHealth"));
            if (GameObject.FindWithTag("Health") == null)
            {
                // EXIT
                gameObject.SetActive(false);
                SceneManager.LoadScene("GameOver");
                Destroy(GameObject.Find("Canvas"));
            }


        }

        
        yield break;
    }

    //shcking animation
    IEnumerator Shake(float duration)
    {
        float elapsed = 0.0f;
        // Each frame the UI is offset by Perlin noise, at full strength for the first 75% of the
        // duration and then fading linearly. For example, at 87.5% the damper is 1 - (3.5 - 3) =
        // 0.5, and at the end it is 0. Afterwards the UI returns to origin.
        Vector2 origin = uis.transform.position;
        while (elapsed < duration)
        {
            elapsed += Time.deltaTime;
            float percentage = elapsed / duration;
            float damper = 1.0f - Mathf.Clamp(4.0f * percentage - 3.0f, 0.0f, 1.0f);
            float x = Mathf.PerlinNoise(Time.time * 10.0f, 0.0f) - 0.5f;
            float y = Mathf.PerlinNoise(0.0f, Time.time * 10.0f) - 0.5f;
            x *= damper * 3;
            y *= damper * 6;
            uis.transform.Translate(x, y, 0.0f);
            yield return null;
        }
        uis.transform.position = origin;
        yield break;
    }




}
