/*
 * On a left click with exactly 2 objects tagged cutscene left, plays cutscene1's audio and removes
 * this object.
 */
using UnityEngine;

public class cutscene9 : MonoBehaviour
{   
    void Update(){
        if(Input.GetMouseButtonDown(0) &&  GameObject.FindGameObjectsWithTag("cutscene").Length == 2){
            GameObject.Find("cutscene1").GetComponent<AudioSource>().Play();
            Destroy(gameObject);
        }
    }
}
