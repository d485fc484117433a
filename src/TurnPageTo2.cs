using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class TurnPageTo2 : MonoBehaviour
{
    public Button Continue;
    // Start is called before the first frame update
    void Start()
    {
        Button btn = Continue.GetComponent<Button>();
        btn.onClick.AddListener(TaskOnClick);
        
    }
    void TaskOnClick() {
        // This loads "Shop2" by name, so that scene has to be in the build.
        SceneManager.LoadScene("Shop2");
    }
}
