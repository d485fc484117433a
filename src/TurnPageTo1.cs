/*
 * Wires the Continue button to load the "Shop1" scene. LoadScene is public, so other code can also
 * call it without the button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class TurnPageTo1 : MonoBehaviour
{
    public Button Continue;
    // Start is called before the first frame update
    void Start()
    {
        Button btn = Continue.GetComponent<Button>();
        btn.onClick.AddListener(TaskOnClick);
        
    }
    void TaskOnClick() {
        LoadScene();
    }
    public void LoadScene()
    {   
        SceneManager.LoadScene("Shop1");
    }
}
