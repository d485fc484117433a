using UnityEngine;
using UnityEngine.SceneManagement;

public class WintheGame : MonoBehaviour
{   private BossHealth reference;
    // Start is called before the first frame update
    void Start()
    {
        reference = GetComponent<BossHealth>();
        
    }

    // Update is called once per frame
    void Update()
    {   
        // This needs a BossHealth on the same object. The check runs every frame once health
        // reaches zero or below.
        if(reference.cur_Health <= 0){
            // "Canvas" is destroyed before the YouWin scene loads.
            Destroy(GameObject.Find("Canvas"));
            SceneManager.LoadScene("YouWin");
            
        }
    }
}
