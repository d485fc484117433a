/*
 * Hooks the Restart button so that a click destroys the object found as "AUdioManager" and then
 * loads the "Level1" scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class ClickRestart : MonoBehaviour
{
    public Button Restart;
    // Start is called before the first frame update
    void Start()
    {
        Button btn = Restart.GetComponent<Button>();
        btn.onClick.AddListener(TaskOnClick);
        // The lookup runs once, in Start, and needs the exact name and capitals.
        _audio = GameObject.Find("AUdioManager");
    }
    void TaskOnClick() {
        Destroy(_audio);
        LoadScene();
    }
    public void LoadScene()
    {
        SceneManager.LoadScene("Level1");
    }
    private GameObject _audio;
   
}
