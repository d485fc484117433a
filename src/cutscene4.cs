/*
 * On a left click with exactly 7 objects tagged cutscene left, plays cutscene6's audio and removes
 * this object.
 */
using UnityEngine;

public class cutscene4 : MonoBehaviour
{   
    void Update(){
        if(Input.GetMouseButtonDown(0) &&  GameObject.FindGameObjectsWithTag("cutscene").Length == 7){
            GameObject.Find("cutscene6").GetComponent<AudioSource>().Play();
            Destroy(gameObject);
        }
    }
}
