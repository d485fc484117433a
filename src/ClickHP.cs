/*
 * Sells one heart for 10 gold per click. Unlike the other shop buttons, it activates no gray
 * button, so it can be clicked again and again.
 */
using UnityEngine.UI;
using UnityEngine;

public class ClickHP : MonoBehaviour
{
    public Button button;
    public GameObject greyButton;
    public GameObject instruction;
    private Text _text;
    PlayerStatus reference;
    AudioSource cash;
    void Start()
    {
        Button btn = button.GetComponent<Button>();
        btn.onClick.AddListener(TaskOnClick);
        _text = instruction.GetComponent<Text>();
        reference = GameObject.Find("PlayerStatus").GetComponent<PlayerStatus>();
        cash = GameObject.Find("AUdioManager").GetComponent<AudioSource>();

    }

    void TaskOnClick()
    {
        _text.text = "Thank you for purchasing! Need something more?";
        reference.gold -= 10;
        cash.Play();
        // GainHealth adds a heart icon to the row under PlayerStatus. The health float is not
        // changed here.
        reference.GainHealth();
    }
}
