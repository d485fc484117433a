/*
 * Returns to the Start scene from a game that may be paused. It restores Time.timeScale to 1 first
 * and sets which button images are visible.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class Restart : MonoBehaviour
{
    public Button pauseButton;
    public Button playButton;
    public Button restartButton;
    void Start()
    {
        Button btn = restartButton.GetComponent<Button>();
        btn.onClick.AddListener(TaskOnClick);
    }

    void TaskOnClick()
    {
        Time.timeScale = 1.0f;
        // Only the Image components are toggled, so the buttons' GameObjects keep their active
        // state.
        pauseButton.gameObject.GetComponent<Image>().enabled = true;
        playButton.gameObject.GetComponent<Image>().enabled = false;
        restartButton.gameObject.GetComponent<Image>().enabled = false;
        SceneManager.LoadScene("Start");
    }
}
