/*
 * On a left click with exactly 3 objects tagged cutscene left, plays cutscene2's audio and removes
 * this object.
 */
using UnityEngine;

public class cutscene8 : MonoBehaviour
{   
    void Update(){
        if(Input.GetMouseButtonDown(0) &&  GameObject.FindGameObjectsWithTag("cutscene").Length == 3){
            GameObject.Find("cutscene2").GetComponent<AudioSource>().Play();
            Destroy(gameObject);
        }
    }
}
