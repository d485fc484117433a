/*
 * Sells the 30-gold guitaxe item. Start wires the button and finds PlayerStatus and the
 * AUdioManager audio source. Each click deducts the gold, plays that sound, shows the purchase
 * message and sets upgrade_a.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClickGuitaxe : MonoBehaviour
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
        grayButton.SetActive(true);
        reference.gold -= 30;
        cash.Play();
        // With upgrade_a set, PlayerStatus raises the fever threshold from 9 to 19, and Shoot cuts
        // the beat interval from two thirds to one third of a second.
        reference.upgrade_a = true;
    }
}
