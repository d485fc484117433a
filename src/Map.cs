/*
 * Level-ending trigger. When the player enters, it resets the combo, makes the indicator and
 * vignette images fully transparent, and loads the Shop1 scene.
 */
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;

public class Map : MonoBehaviour
{
    PlayerStatus reference;
    GameObject indicator;
    GameObject vignette;
    void Awake()
    {
        reference = GameObject.Find("PlayerStatus").GetComponent<PlayerStatus>();
        indicator = GameObject.Find("Indicator");
        vignette = GameObject.Find("Vignette");

    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Player"))
        {
            // Zeroing counter also ends fever mode, because fever needs counter to be above
            // threshold.
            reference.counter = 0;
            indicator.GetComponent<Image>().color = new Color(1f,1f,1f,0f);
            vignette.GetComponent<Image>().color = new Color(1f,1f,1f,0f);
            SceneManager.LoadScene("Shop1");
        }
        
    }
    
}
