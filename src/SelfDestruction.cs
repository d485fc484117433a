using UnityEngine;

/// <summary>
/// Destroys its own GameObject after time seconds, which is set in the Inspector.
/// </summary>
public class SelfDestruction : MonoBehaviour
{
    public float time;
    // Start is called before the first frame update
    void Start()
    {
        Invoke("destroy",time);
    }

    void destroy()
    {
        Destroy(gameObject);
    }
}
