/*
 * Destroys the assigned Image object half a second after a left or right mouse click.
 */
using UnityEngine;
using UnityEngine.UI;

public class DestroyImage : MonoBehaviour
{
    public GameObject Image;
    private void Start()
    {
    }

    private void Update()
    {
        //Destroy delayed Image
        if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
        {
            Invoke("_DestroyImage", 0.5f);
        }
    }

    private void _DestroyImage()
    {
        Destroy(Image);
    }
}
