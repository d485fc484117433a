/*
 * On a left click with exactly 5 objects tagged cutscene left, plays cutscene4's audio and removes
 * this object.
 */
using UnityEngine;

public class cutscene6 : MonoBehaviour
{   
    void Update(){
        if(Input.GetMouseButtonDown(0) &&  GameObject.FindGameObjectsWithTag("cutscene").Length == 5){
            GameObject.Find("cutscene4").GetComponent<AudioSource>().Play();
            Destroy(gameObject);
        }
    }
}
