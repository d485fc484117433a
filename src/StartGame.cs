using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class StartGame : MonoBehaviour
{
    public Button start;
    private PlayerStatus reference;
    // Start is called before the first frame update
    void Start()
    {   
        // The button is wired in code, so it needs no OnClick set up in the Inspector.
        Button btn = start.GetComponent<Button>();
        btn.onClick.AddListener(TaskOnClick);
    }
    void TaskOnClick() {
        
        // Starting always loads "Level1" by name, so that scene has to be in the build settings.
        SceneManager.LoadScene("Level1");
    }
}
