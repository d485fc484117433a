/*
 * Wires restartButton so that a click loads the scene named "Start"; the listener is added once,
 * in Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ToStart : MonoBehaviour
{
    public Button restartButton;
   
    void Start()
    {
        Button restart = restartButton.GetComponent<Button>();
        restart.onClick.AddListener(TaskOnClick);
    }
    void TaskOnClick() {
        SceneManager.LoadScene("Start");
    }
}
