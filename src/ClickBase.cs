/*
 * Sells the 45-gold item. Start wires the button and finds the shared PlayerStatus and the
 * AUdioManager audio source. Each click deducts the gold, plays that sound, shows the purchase
 * message and sets upgrade_b.
 */
using UnityEngine;
using UnityEngine.UI;
public class ClickBase : MonoBehaviour
{
    public Button button;
    public GameObject grayButton;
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
        // grayButton is switched on here and left on, because this class never turns it off again.
        grayButton.SetActive(true);
        reference.gold -= 45;
        cash.Play();
        reference.upgrade_b = true;
    }
}
