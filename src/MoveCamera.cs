/*
 * Scrolls the camera and the Cube object upward together on each physics step until the camera
 * reaches y 112. After that, once no Enemy-tagged objects remain, it activates the boss and
 * switches the music.
 */
using UnityEngine;

public class MoveCamera : MonoBehaviour
{
    float fixedSpeed;
    GameObject player;
    public GameObject boss;
    void Awake()
    {
        player = GameObject.Find("Cube");
    }

    void FixedUpdate()
    {
        
        if(transform.position.y < 112)
        {
            transform.Translate(Vector2.up * fixedSpeed);
            // The player moves by the same amount, so its place on screen does not change while
            // scrolling.
            player.transform.Translate(Vector2.up * fixedSpeed);
        }
        else
        {
            if(GameObject.FindGameObjectsWithTag("Enemy").Length == 0)
            {
                boss.SetActive(true);
                Destroy(GameObject.Find("AudioManager"));
                GameObject.Find("CameraPos").GetComponent<AudioSource>().mute = false;
            }
        }
        // The speed is set after moving, so the first step moves by 0. After that it is 0.02 per
        // step while EnemySpawnManager exists and 0.3 otherwise.
        if(GameObject.Find("EnemySpawnManager") != null)
        {
            fixedSpeed = 0.02f;
        }
        else
        {
            fixedSpeed = 0.3f;
        }
    }
}
