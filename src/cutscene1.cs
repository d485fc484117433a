/*
 * On a left click with exactly 10 objects tagged cutscene left, plays cutscene9's audio and
 * removes this object.
 */
using UnityEngine;

public class cutscene1 : MonoBehaviour
{   
    void Update(){
        if(Input.GetMouseButtonDown(0) &&  GameObject.FindGameObjectsWithTag("cutscene").Length == 10){
            GameObject.Find("cutscene9").GetComponent<AudioSource>().Play();
            Destroy(gameObject);
        }
    }
}
