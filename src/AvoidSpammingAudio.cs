/*
 * Every frame, keeps the first object tagged Finish that the search returns and destroys every
 * other one, so at most one remains.
 */
using UnityEngine;

public class AvoidSpammingAudio : MonoBehaviour
{
    void Update()
    {
        GameObject[] audio = GameObject.FindGameObjectsWithTag("Finish");
        if (audio.Length > 1)
        {
            for(int i = 1; i < audio.Length; i++)
            {
                Destroy(audio[i]);
            }
        }
    }
}
