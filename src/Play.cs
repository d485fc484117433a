/*
 * Resumes the game by restoring Time.timeScale to 1 and swapping the buttons back. It pairs with
 * Pause, which set the scale to 0 and showed this play button.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class Play : MonoBehaviour
{
    public Button pauseButton;
    public Button playButton;
    // Start is called before the first frame update
    void Start()
    {
        Button btn = playButton.GetComponent<Button>();
        btn.onClick.AddListener(TaskOnClick);
    }

    void TaskOnClick()
    {
        Time.timeScale = 1.0f;
        pauseButton.gameObject.SetActive(true);
        playButton.gameObject.SetActive(false);
    }
}
