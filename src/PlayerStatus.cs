/*
 * Persistent player state that the other scripts reach through GameObject.Find("PlayerStatus"):
 * gold, upgrades, combo counter, fever threshold, rainbow hue and level index. Awake keeps it
 * across scene loads and builds the heart and coin icons as children. Update rewrites the gold,
 * combo and fever texts every frame and advances the hue.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerStatus : MonoBehaviour
{
    [HideInInspector]
    public float health;
    [HideInInspector]
    public int gold;
    [HideInInspector]
    public bool upgrade_a;
    [HideInInspector]
    public bool upgrade_b;
    [HideInInspector]
    public bool upgrade_s;
    [HideInInspector]
    public bool invincible;
    [HideInInspector]
    public int counter;
    [HideInInspector]
    public float rainbow;
    [HideInInspector]
    public int threshold;

    /// <summary>
    /// Level index, starting at 1. ClickLeave adds one on each shop exit, and Shoot reads it to
    /// choose the beat offset.
    /// </summary>
    public int previouslv;

    [HideInInspector]
    public int shieldCount;

    public GameObject Health;
    public GameObject Coin;

    public GameObject CoinNumber;

    public GameObject ComboUI;
    public GameObject FeverUI;
    private Text _text;
    private Text _combo;
    private Text _fever;

    void Awake()
    {
        DontDestroyOnLoad(transform.gameObject);
        health = 3f;
        gold = 0;
        upgrade_a = false;
        upgrade_b = false;
        upgrade_s = false;
        invincible = false;
        counter = 0;
        rainbow = 0f;
        shieldCount = 0;
        previouslv = 1;
        // Builds three hearts 60 units apart, at x offsets 0, 60 and 120. GainHealth and
        // Player_Controller continue this row using the same 60-unit step.
        for (int i = 0; i < 3; i++)
        {
            GameObject hp = Instantiate(Health,transform);
            hp.transform.Translate(i*60,0,0);
        }
        GameObject coin = Instantiate(Coin, transform);
        coin.transform.Translate(0,-75,0);
        _combo = ComboUI.GetComponent<Text>();
        _text = CoinNumber.GetComponent<Text>();

        _fever = FeverUI.GetComponent<Text>();
        
    }

    /// <summary>
    /// Adds one full heart. With no half heart, the new heart goes 60 to the right of the last
    /// Health object found. With a half heart, the new heart takes its place and the half heart
    /// moves 60 right, so it stays at the end of the row.
    /// </summary>
    public void GainHealth()
    {
        GameObject[] AllHealthObjects = GameObject.FindGameObjectsWithTag("Health");
        if (GameObject.FindWithTag("HalfHealth") == null)
        {
            GameObject hp = Instantiate(Health, AllHealthObjects[AllHealthObjects.Length - 1].transform.position + new Vector3(60, 0, 0), Quaternion.identity);
            hp.transform.parent = transform;
            Debug.Log("using full health");
        }
        else
        {
            GameObject hp = Instantiate(Health, GameObject.FindWithTag("HalfHealth").transform.position, Quaternion.identity);
            
            GameObject.FindWithTag("HalfHealth").transform.Translate(60, 0, 0);
            hp.transform.parent = transform;
            Debug.Log("using half health");
        }
            
    }
    // Update is called once per frame
    void Update()
    {
        if(upgrade_a)
        {
            // Fever starts when counter exceeds threshold: 10 hits in a row normally, 20 with
            // upgrade_a.
            threshold = 19;
        }
        else
        {
            threshold = 9;
        }

        // Pads gold to three digits: 7 shows " x 007", 42 shows " x 042" and 150 shows " x 150".
        if(gold < 10)
        {
            _text.text = " x 00" + gold;
        }
        else if(gold > 9 & gold < 100)
        {
            _text.text = " x 0" + gold;
        }
        else if(gold > 99)
        {
            _text.text = " x " + gold;
        }


        if(counter == 0 || counter == 1)
        {
            _combo.text = " ";
        }
        else if(counter > 1)
        {
            _combo.text = "Combo x " + counter;
        }

        if(counter <= threshold)
        {
            _fever.text  = string.Empty;
        }
        else if(counter > threshold)
        {
            _fever.text = "     FEVER MODE";
        }
        // The hue grows by 0.005 per frame and wraps to 0 after passing 1, so a full cycle takes
        // about 200 frames.
        rainbow += 0.005f;
        if(rainbow > 1)
        {
            rainbow = 0.0f;
        }
    }
}
