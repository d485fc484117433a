/*
 * Unmutes the AudioSource layers on this object one at a time. Each frame in which the spawner's
 * nextwave exceeds audioLevel unmutes the layer at audioLevel and moves audioLevel on by one.
 */
using UnityEngine;



public class BackgroundMusic : MonoBehaviour
{
    private SpawnEnemy reference;
    private AudioSource[] bgm;
    private int audioLevel;

    private void Awake()
    {
        bgm = GetComponents<AudioSource>();
        reference = GameObject.Find("EnemySpawnManager").GetComponent<SpawnEnemy>();
        audioLevel = 0;
    }

    private void Update()
    {
        if(reference.nextwave > audioLevel)
        {
            bgm[audioLevel].mute = false;
            // Capping at the last index keeps bgm[audioLevel] in range, so extra waves just unmute
            // the final layer again.
            if(audioLevel < bgm.Length - 1)
                audioLevel++;
        }
    }
}
