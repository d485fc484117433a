/*
 * Destroys the rb object after 5 seconds, or sooner, on the first frame in which no object named
 * BarrageGenerator exists.
 */
using UnityEngine;

public class BossBullet : MonoBehaviour
{
    public GameObject rb;

    void Start()
    {
        Invoke("destroy", 5);
    }

    void Update()
    {
        if(GameObject.Find("BarrageGenerator")==null)
        {
            Destroy(rb);
        }
    }

    void destroy()
    {
        Destroy(rb);
    }
}
