/*
 * Spawns enemies in a fixed series of waves. Update counts a timer down and, once it reaches zero,
 * starts the SpawnWave coroutine for the next entry in waves, provided no wave is still spawning.
 * The first wave can start after 1.5 seconds and each later wave at least 4 seconds after the
 * previous one began. SpawnWave sets the state to Spawning, and only Update sets it back to
 * Waiting, which happens when no object tagged Enemy is left.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnEnemy : MonoBehaviour
{
    [System.Serializable]
    
    public class Wave{
        [Tooltip("spawn location")]
        public Transform loc;
        public Transform alt_loc;
        [Tooltip("number of Enemies")]
        public int num;
        public int alt_num;
        [Tooltip("enemy spawned in one sec")]
        public float rate;
        public Rigidbody2D enemy;
        public Rigidbody2D alt_enemy;
    }
    public Wave[] waves;
    private float timeTillNextWave;
    [HideInInspector]
    public int nextwave;
    public enum SpawnState{Spawning, Waiting, Counting}
    private SpawnState ss = SpawnState.Counting;
    void Awake(){
        timeTillNextWave = 1.5f;
        nextwave = 0;
    }
    void Update()
    {
        if(timeTillNextWave <= 0){
            // Because only an empty field clears Spawning, each wave after the first also waits
            // until the previous wave's enemies are gone.
            if(ss != SpawnState.Spawning && nextwave < waves.Length){
                StartCoroutine(SpawnWave(waves[nextwave]));
                nextwave +=1;
                timeTillNextWave = 4f;
            }

        }
        else{
            timeTillNextWave -= Time.deltaTime;

        }
        // The spawner turns itself off when no enemies are left and the last wave has been spawned.
        // With zero enemies at any other point, the state goes to Waiting.
        if(GameObject.FindGameObjectsWithTag("Enemy") .Length == 0){
            if(nextwave == waves.Length){
                    gameObject.SetActive(false);
                }
            ss = SpawnState.Waiting;
        }
       
    }
    IEnumerator SpawnWave(Wave thiswave){
        ss = SpawnState.Spawning;
        for(int i = 0; i < thiswave.num; i++){
            // Each enemy lands within 3 units horizontally and 9 units vertically of loc.
            Instantiate(thiswave.enemy, (Vector2)thiswave.loc.position + new Vector2(Random.Range(-3.0f, 3.0f), Random.Range(-9f, 9.0f)), Quaternion.identity);
            // Alternates pair with the first alt_num loop steps, so num 5 and alt_num 2 give 5
            // plus 2 enemies.
            if(i < thiswave.alt_num && thiswave.alt_enemy != null){
                Instantiate(thiswave.alt_enemy, (Vector2)thiswave.alt_loc.position+ new Vector2(Random.Range(-3.0f, 3.0f), Random.Range(-9.0f, 9.0f)), Quaternion.identity);
            }
            // rate is spawns per second, so a rate of 2 waits 0.5 s between steps.
            yield return new WaitForSeconds(1/thiswave.rate);    
        }
        
    }
}
