using UnityEngine;

public class ArrowSpin : MonoBehaviour
{
    public GameObject Rabbit;

    float newX;
    float newY;
    float x;
    float y;
    Vector2 mousePos;

    void FixedUpdate()
    {
        mousePos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        mousePos = Camera.main.ScreenToWorldPoint(mousePos);
        x = mousePos.x - Rabbit.transform.position.x;
        y = mousePos.y - Rabbit.transform.position.y;
        // Puts the arrow 2.5 units from Rabbit toward the mouse. Example: x = 3, y = 4 gives an
        // offset of (1.5, 2.0).
        newX = Rabbit.transform.position.x+2.5f*x/Mathf.Sqrt(x*x+y*y);
        newY = Rabbit.transform.position.y+2.5f*y/Mathf.Sqrt(x*x+y*y);
    }

    void Update()
    {
        transform.position = new Vector2(newX, newY);
        // Adding 180 when x < 0 moves the atan result into the left half. When x or y is exactly 0,
        // no branch runs and the rotation is kept.
        if(x>0&y>0)
            transform.rotation = Quaternion.Euler(0, 0, Mathf.Rad2Deg * Mathf.Atan(y / x));
        else if (x > 0 & y < 0)
            transform.rotation = Quaternion.Euler(0, 0, Mathf.Rad2Deg * Mathf.Atan(y / x));
        else if (x < 0 & y > 0)
            transform.rotation = Quaternion.Euler(0, 0, 180+Mathf.Rad2Deg * Mathf.Atan(y / x));
        else if (x < 0 & y < 0)
            transform.rotation = Quaternion.Euler(0, 0, 180+Mathf.Rad2Deg * Mathf.Atan(y / x));
    }
}
