/*
 * On a left click with exactly 6 objects tagged cutscene left, removes this object without playing
 * audio.
 */
using UnityEngine;

public class cutscene5 : MonoBehaviour
{   
    void Update(){
        if(Input.GetMouseButtonDown(0) &&  GameObject.FindGameObjectsWithTag("cutscene").Length == 6){
            Destroy(gameObject);
        }
    }
}
