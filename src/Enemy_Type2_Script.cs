/*
 * A dashing enemy driven by a four-state cycle. Idle drifts toward Cube for 1 s, Charging turns to
 * face it for 1.4 s, Launch dashes along the local down axis for a time scaled to the distance,
 * and Recoil rotates back upright for 0.5 s. Each state schedules one changeStates call through
 * Invoke, guarded by changing. changeStates advances the state and sets the Animator's State
 * integer. FixedUpdate keeps x and y up to date for all states to read, and one Bullet hit
 * destroys it with a 50% coin chance.
 */
using UnityEngine;

public class Enemy_Type2_Script : MonoBehaviour
{

    private GameObject player;
    private bool facingRight;
    public GameObject itself;
    public GameObject coin;
    /// <summary>
    /// Counts bullet hits. Only the first hit acts, so further triggers before the object is gone
    /// do nothing.
    /// </summary>
    private int counter;
    /// <summary>
    /// True while a changeStates call is pending, so each state schedules exactly one transition.
    /// </summary>
    private bool changing;
    private Vector2 dir;
    private Animator ani;
    /// <summary>
    /// Offset from the player to this enemy, found as this enemy's position minus the player's and
    /// refreshed in FixedUpdate.
    /// </summary>
    private float x, y;
    private Vector2 playerPos;
    private enum States {Idle, Charging, Launch, Recoil};
    States currentState;

    private void Awake()
    {
        player = GameObject.Find("Cube");
        currentState = States.Idle;
        counter = 0;
        changing = false;
        ani = GetComponent<Animator>();
    }

    void Update()
    {
        switch (currentState)
        {
            case States.Idle:
                if (!changing)
                {
                    changing = true;
                    Invoke("changeStates", 1f);
                }
                // (-x, -y) points from this enemy to the player, so Idle drifts toward the player
                // at 2 units/s, in world space whatever the rotation left by Charging.
                Vector2 movement = new Vector2(-x,-y);
                movement /= movement.magnitude;
                transform.position += (Vector3)(movement * Time.deltaTime * 2);
                break;
            case States.Charging:
                if (!changing)
                {
                    changing = true;
                    Invoke("changeStates", 1.4f);
                }
                // Turns the local down axis, which Launch moves along, toward the player. At x =
                // −1 and y = 1, atan(−1) is −45 and adding 90 gives 45, which points down at
                // (0.71, −0.71), the direction (−x, −y). When x or y is exactly 0 the rotation is
                // kept.
                if (x > 0 & y > 0)
                {
                    itself.transform.rotation = Quaternion.Euler(0, 0, Mathf.Rad2Deg * Mathf.Atan(y / x)-90);
                }
                else if (x > 0 & y < 0)
                {
                    itself.transform.rotation = Quaternion.Euler(0, 0, Mathf.Rad2Deg * Mathf.Atan(y / x) - 90);
                }
                else if (x < 0 & y > 0)
                {
                    itself.transform.rotation = Quaternion.Euler(0, 0, Mathf.Rad2Deg * Mathf.Atan(y / x) + 90);
                }
                else if (x < 0 & y < 0)
                {
                    itself.transform.rotation = Quaternion.Euler(0, 0, Mathf.Rad2Deg * Mathf.Atan(y / x) + 90);
                }
                break;
            case States.Launch:
                if(!changing)
                {
                    changing = true;
                    // Launch lasts distance/35 s while moving at 40 units/s, so it covers 8/7 of
                    // the distance. For example, from 7 units away it lasts 0.2 s and travels 8
                    // units.
                    Invoke("changeStates", new Vector2(x, y).magnitude / 35);
                }
                // Translate works in local space by default, so the dash follows the rotation set
                // during Charging.
                transform.Translate(Vector2.down*40*Time.deltaTime);
                break;
            case States.Recoil:
                if(!changing)
                {
                    changing = true;
                    Invoke("changeStates", 0.5f);
                }
                // The z rotation in degrees, -180..180, eased back to 0 at 360 degrees/s, so any
                // launch angle is undone within the 0.5 s of Recoil.
                var angle = 2 * Mathf.Rad2Deg * Mathf.Atan(itself.transform.rotation.z / itself.transform.rotation.w);
                // Rounding treats an angle under 0.5 degrees as upright, so neither branch runs.
                var value = Mathf.RoundToInt(angle);
                
                if(value>0)
                {
                    // Clamp stops the step at 0 so it never overshoots. At 3 degrees and 60 fps,
                    // the 6-degree step lands exactly on 0.
                    itself.transform.rotation = Quaternion.Euler(0, 0, Mathf.Clamp(angle - 360 * Time.deltaTime, 0, 180));
                }else if(value<0)
                {
                    itself.transform.rotation = Quaternion.Euler(0, 0, Mathf.Clamp(angle + 360 * Time.deltaTime, -180, 0));
                }
                break;
        }
    }

    private void FixedUpdate()
    {
        Vector2 pos = new Vector2(player.transform.position.x, player.transform.position.y);
        // Sampled in physics steps, so Update may read an offset from the previous step.
        x = itself.transform.position.x - pos.x;
        y = itself.transform.position.y - pos.y;
    }

    private void changeStates()
    {
        if(currentState == States.Idle)
        {
            currentState = States.Charging;
            // The Animator State integer follows each transition: 1 for Charging, 2 for Launch, 3
            // for Recoil and 4 on return to Idle.
            ani.SetInteger("State", 1);
        }
        else if(currentState == States.Charging)
        {
            currentState = States.Launch;
            ani.SetInteger("State", 2);
        } 
        else if(currentState == States.Launch)
        {
            currentState = States.Recoil;
            ani.SetInteger("State", 3);
        }
        else if(currentState == States.Recoil)
        {
            currentState = States.Idle;
            ani.SetInteger("State", 4);
        }
        // Cleared after the state changes, so the next Update in the new state schedules its own
        // transition.
        changing = false;
        Debug.Log("applied");
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Bullet"))
        {
            counter += 1;
            if (counter == 1)
            {
                float randomNumber = Random.Range(0f, 100f);
                // Range(0f, 100f) includes both ends, so a coin drops about half the time. No
                // explosion is spawned here.
                if (randomNumber <= 50)
                {
                    Instantiate(coin, transform.position, Quaternion.identity);
                }
                Destroy(itself);
            }
        }
            
    }

    private Vector2 rand()
    {
        float temp = Random.Range(1, 5);
        if (temp <= 2)
            return Vector2.up;
        else if (temp <= 3)
            return Vector2.right;
        else if (temp <= 4)
            return Vector2.down;
        else
            return Vector2.left;
    }

}
