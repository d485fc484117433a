/*
 * On a left click with exactly 4 objects tagged cutscene left, plays cutscene3's audio and removes
 * this object.
 */
using UnityEngine;

public class cutscene7 : MonoBehaviour
{   
    void Update(){
        if(Input.GetMouseButtonDown(0) &&  GameObject.FindGameObjectsWithTag("cutscene").Length == 4){
            GameObject.Find("cutscene3").GetComponent<AudioSource>().Play();
            Destroy(gameObject); 
        }
    }
}
