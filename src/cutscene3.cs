/*
 * On a left click with exactly 8 objects tagged cutscene left, plays cutscene7's audio and removes
 * this object.
 */
using UnityEngine;

public class cutscene3 : MonoBehaviour
{   
    void Update(){
        if(Input.GetMouseButtonDown(0) &&  GameObject.FindGameObjectsWithTag("cutscene").Length == 8){
            GameObject.Find("cutscene7").GetComponent<AudioSource>().Play();
            Destroy(gameObject);
        }
    }
}
