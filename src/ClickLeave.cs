/*
 * Leaves the shop. Clicking Continue destroys the AUdioManager object, loads the next level chosen
 * from PlayerStatus.previouslv, and then advances that index.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class ClickLeave : MonoBehaviour
{
    public Button Continue;
    GameObject _audio;
    PlayerStatus reference;
    void Start()
    {
        Button btn = Continue.GetComponent<Button>();
        btn.onClick.AddListener(TaskOnClick);
        _audio = GameObject.Find("AUdioManager");
        reference = GameObject.Find("PlayerStatus").GetComponent<PlayerStatus>();
    }

    void TaskOnClick()
    {
        Destroy(_audio);
        LoadScene();
    }
    public void LoadScene()
    {
        // 1S -> 2S -> 3S
        if(reference.previouslv == 1)
        {
            SceneManager.LoadScene("Level2");
            // PlayerStatus survives scene loads, so this increment persists into the loaded level.
            // For example, previouslv 1 loads Level2 and becomes 2, and any other value loads
            // Level3 and adds one.
            reference.previouslv += 1;
        }
        else
        {
            SceneManager.LoadScene("Level3");
            reference.previouslv += 1;
        }
    }
}
