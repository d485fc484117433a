/*
 * On a left click with exactly 9 objects tagged cutscene left, plays cutscene8's audio and removes
 * this object.
 */
using UnityEngine;

public class cutscene2 : MonoBehaviour
{   
    void Update(){
        if(Input.GetMouseButtonDown(0) &&  GameObject.FindGameObjectsWithTag("cutscene").Length == 9){
            GameObject.Find("cutscene8").GetComponent<AudioSource>().Play();
            Destroy(gameObject);
        }
    }
}
