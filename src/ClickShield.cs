/*
 * Handles one shop purchase through the button's click listener. A click shows a thank-you
 * message, reveals the grey button and takes 20 gold from the PlayerStatus object. It then plays
 * the AudioSource on "AUdioManager", sets upgrade_s to true and resets shieldCount to 0.
 */
using UnityEngine;
using UnityEngine.UI;
public class ClickShield : MonoBehaviour
{
    public Button button;
    public GameObject greyButton;
    public GameObject instruction;
    // Start is called before the first frame update
    void Start()
    {
        Button btn = button.GetComponent<Button>();
        btn.onClick.AddListener(TaskOnClick);
        _text = instruction.GetComponent<Text>();
        // Both named objects are looked up once in Start, so they must already exist in the scene
        // by then.
        reference = GameObject.Find("PlayerStatus").GetComponent<PlayerStatus>();
        cash = GameObject.Find("AUdioManager").GetComponent<AudioSource>();
    }
    void TaskOnClick() {
        _text.text = "Thank you for purchasing! Need something more?";
        greyButton.SetActive(true);
        reference.gold -= 20;
        cash.Play();
        reference.upgrade_s = true;
        reference.shieldCount = 0;
    }
    private Text _text;
    private PlayerStatus reference;
    private AudioSource cash;
}
