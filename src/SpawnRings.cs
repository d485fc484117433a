/*
 * Spawns a ring as a child of "LordOfTheRing", timed by the songposition of the Shoot component on
 * "Cube". A ring spawns when the offset time falls within 0.04 s after a multiple of 1/1.5 s,
 * which is about every 0.667 s. The Spawning state holds for 0.2 s until Finish runs, so one
 * window yields one ring.
 */
using UnityEngine;

public class SpawnRings : MonoBehaviour
{
    public GameObject theRing;
    private GameObject manager;
    private Shoot timeKeep;
    private enum SpawningState{
        Spawning, Waiting
    }
    private SpawningState ss;
    public float offset;
        
    void Awake()
    {
        manager = GameObject.Find("LordOfTheRing");
        timeKeep = GameObject.Find("Cube").GetComponent<Shoot>();
        ss = SpawningState.Waiting;
        
    }

    // Update is called once per frame
    void Update()
    {   
        float curTime = timeKeep.songposition - offset;
        // Example: at curTime 1.35, 1.35 % 0.667 is about 0.017, so a ring spawns.
        if(curTime % (1.0f/1.5f) <= 0.04f && ss == SpawningState.Waiting && curTime > 0){
            ss = SpawningState.Spawning;
            Instantiate(theRing, manager.transform);
            Invoke("Finish",0.2f);
            Debug.Log(timeKeep.songposition);
        }     
    }
    void Finish(){
        ss = SpawningState.Waiting;
    }
}
