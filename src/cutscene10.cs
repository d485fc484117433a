/*
 * On a left click with exactly one object tagged cutscene left, enables the Button's Image, plays
 * the Main Camera's audio and removes this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class cutscene10: MonoBehaviour
{   
    void Update(){
        if(Input.GetMouseButtonDown(0) &&  GameObject.FindGameObjectsWithTag("cutscene").Length == 1){
            GameObject.Find("Button").GetComponent<Image>().enabled = true;
            GameObject.Find("Main Camera").GetComponent<AudioSource>().Play();
            Destroy(gameObject);
        }
    }
}
