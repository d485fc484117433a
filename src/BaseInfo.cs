/*
 * Shows a purchase hint in the instruction text while the mouse is over a fixed screen rectangle,
 * and turns on the gray button whenever gold is below 45.
 */
using UnityEngine;
using UnityEngine.UI;


public class BaseInfo : MonoBehaviour
{
    public GameObject instruction;
    public GameObject grayButton;
    private Text _text;
    private PlayerStatus reference;
    private int xOffset = 175;

    void Start()
    {
        _text = instruction.GetComponent<Text>();
        reference = GameObject.Find("PlayerStatus").GetComponent<PlayerStatus>();
        // Checked here so the button is gray from the first frame. Nothing in this script hides it
        // again.
        if (reference.gold < 45)
        {
            grayButton.SetActive(true);
        }
            
    }

    void Update()
    {
        DetectMousePos();
        if (reference.gold < 45)
        {
            grayButton.SetActive(true);
        }
    }

    private void DetectMousePos()
    {
       
        // In pixels, x must lie between 595 and 705 once the 175 offset is added, and y between
        // 280 and 400. The text stays the same after the mouse leaves.
        if ((Input.mousePosition.x > 420+ xOffset) & (Input.mousePosition.x < 530+ xOffset) & (Input.mousePosition.y > 280) & (Input.mousePosition.y < 400))
        {
            _text.text = "This base fires a double beat that travels slower than others. Click the button to purchase.";
        }
    }
}
