using UnityEngine;
using UnityEngine.UI;
public class changeColors : MonoBehaviour
{
    private PlayerStatus reference;
    // Start is called before the first frame update
    void Start()
    {   
        reference = GameObject.Find("PlayerStatus").GetComponent<PlayerStatus>();
    }

    // Update is called once per frame
    void Update()
    {   
        // When the counter is above the threshold, the text takes the rainbow hue at full
        // saturation and value. Otherwise it is white.
        if(reference.counter > reference.threshold){
            // HSVToRGB expects the hue "rainbow" in the range 0 to 1.
            Color newColor = Color.HSVToRGB(reference.rainbow, 1.0f, 1.0f);
            GetComponent<Text>().color = newColor;
        }
        else{
            GetComponent<Text>().color = new Color(1f,1f,1f);
        }
    }
}
