/*
 * Closes the application when the Quit button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuitGame : MonoBehaviour
{
    public Button Quit;
    void Start()
    {
        Button btn = Quit.GetComponent<Button>();
        btn.onClick.AddListener(TaskOnClick);
    }

    void TaskOnClick()
    {
        Application.Quit();
    }
}
