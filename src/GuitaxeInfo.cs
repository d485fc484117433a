using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Shop hover text and affordability check for the guitaxe, which costs 30 gold.
/// </summary>
public class GuitaxeInfo : MonoBehaviour
{
    public GameObject instruction;
    public GameObject grayButton;
    private Text _text;
    PlayerStatus reference;
    private int xOffset = 175;
    private void Start()
    {
        _text = instruction.GetComponent<Text>();
        reference = GameObject.Find("PlayerStatus").GetComponent<PlayerStatus>();
        if (reference.gold < 30)
        {
            grayButton.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        DetectMousePos();
        // The gray cover is only ever switched on, never off here, so a button once grayed stays
        // gray even if gold rises.
        if (reference.gold < 30)
        {
            grayButton.SetActive(true);
        }
    }

    void DetectMousePos()
    {
        // Hover box in raw screen pixels, x 435 to 545 and y 280 to 400 with xOffset = 175. It is
        // not scaled with resolution.
        if (Input.mousePosition.x > 260 + xOffset & Input.mousePosition.x < 370 + xOffset & Input.mousePosition.y > 280 & Input.mousePosition.y < 400)
        {
            _text.text = "The guitaxe allows you to shoot nodes two times faster. Click the button to purchase.";
        }
    }
}
