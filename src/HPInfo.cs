/*
 * Info panel for the heart item. Each frame it shows the description while the mouse is inside a
 * fixed screen box. It also turns the gray button on once gold is below 10, the heart's price.
 */
using UnityEngine;
using UnityEngine.UI;
public class HPInfo : MonoBehaviour
{
    public GameObject instruction;
    public GameObject grayButton;
    private Text _text;
    PlayerStatus reference;
    private int xOffset = 175;
    void Start()
    {
        _text = instruction.GetComponent<Text>();
        reference = GameObject.Find("PlayerStatus").GetComponent<PlayerStatus>();
        // This is checked in Start too, so the gray button is already showing on the first frame.
        // This class only ever turns it on.
        if (reference.gold < 10)
        {
            grayButton.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        DetectMousePos();
        if(reference.gold < 10)
        {
            grayButton.SetActive(true);
        }
        Debug.Log(reference.gold);
    }

    void DetectMousePos()
    {
        // The box is in raw screen pixels: x from 275 to 395 and y from 280 to 400, with xOffset
        // 175. The text stays after the mouse leaves, since nothing here resets it.
        if(Input.mousePosition.x > 100 + xOffset & Input.mousePosition.x < xOffset + 220 & Input.mousePosition.y > 280 & Input.mousePosition.y < 400)
        {
            _text.text = "Restore one health. Simple as that. Click the button to purchase.(you don't have a limit on health)";
        }
    }
}
