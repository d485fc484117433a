/*
 * Scrolls this object upward each physics step until y reaches 112. It moves slowly while
 * EnemySpawnManager exists and quickly once it is gone.
 */
using UnityEngine;

public class CameraPos : MonoBehaviour
{
    float fixedSpeed;
    void FixedUpdate()
    {
        if(transform.position.y<112f)
            transform.Translate(Vector2.up * fixedSpeed);

        if (GameObject.Find("EnemySpawnManager")!=null)
            fixedSpeed = 0.02f;
        else
            fixedSpeed = 0.3f;
            

    }
}
