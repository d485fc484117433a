/*
 * Tracks boss health and shrinks a health bar as bullets hit. On death it spawns coins and a map
 * object once, then destroys itself with an explosion 0.8 s later.
 */
using UnityEngine;

public class BossHealth : MonoBehaviour
{
    [HideInInspector]
    public float cur_Health;
    public float max_Health;
    public GameObject healthBar;
    public GameObject boss;
    public GameObject coin;
    public GameObject map;
    public GameObject explosion;
    /// <summary>
    /// Latches death, so the coin coroutine, the map spawn and the delayed destroy start only once
    /// while health stays below 1.
    /// </summary>
    private bool dead;

    void Awake()
    {
        cur_Health = max_Health;//setting health to max in the BEGINNING
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Bullet"))
        {
            cur_Health -= 2;//if collide with "Bullet", health -2
        }
    }

    void Update()
    {
        // Scales health to the bar's full width of 0.852. For example, 30 of 60 health gives
        // 0.426.
        float currenthealth = 0.852f * cur_Health / max_Health;//max scale before is 0.852
        setHealthBar(currenthealth);
        // Tested against 1 rather than 0, since each hit removes 2 and health can go below zero.
        if (cur_Health < 1f)
        {
            if(!dead)
            {
                StartCoroutine(SpawnCoins());
                dead = true;
                Instantiate(map, new Vector2(0.78f, 128.83f), Quaternion.identity);
                Invoke("des", 0.8f);
            }
            //remove the enemy object
        }

    }
    public void setHealthBar(float myHealth)
    {
        healthBar.transform.localScale = new Vector2(myHealth, 0.2688018f);
    }

    System.Collections.IEnumerator SpawnCoins()
    {
        // The integer overload excludes the maximum, so 15 to 49 coins are spawned.
        int numCoin = Random.Range(15, 50);
        for (int i = 0; i < numCoin; i++)
        {
            Instantiate(coin, (Vector2)transform.position + new Vector2(Random.Range(-3.5f,3.5f), Random.Range(-3.5f, 3.5f)), Quaternion.identity);
            // The total requested delay is 0.1 s whatever the count. For example, 20 coins wait
            // 0.005 s each.
            yield return new WaitForSeconds(0.1f / numCoin);
        }
    }

    void des()
    {
        Instantiate(explosion, transform.position, Quaternion.identity);
        Destroy(gameObject);
    }
}
