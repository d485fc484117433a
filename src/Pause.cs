/*
 * Pausing sets Time.timeScale to 0, which freezes physics and scaled time. It then hides the pause
 * button and shows the play button, which Play reverses.
 */
using UnityEngine;
using UnityEngine.UI;
public class Pause : MonoBehaviour
{
    public Button pauseButton;
    public Button playButton;
    // Start is called before the first frame update
    void Start()
    {
        Button btn = pauseButton.GetComponent<Button>();
        btn.onClick.AddListener(TaskOnClick);
    }

    void TaskOnClick()
    {
        Time.timeScale = 0.0f;
        pauseButton.gameObject.SetActive(false);
        playButton.gameObject.SetActive(true);
    }
}
