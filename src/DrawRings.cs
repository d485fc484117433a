/*
 * Draws a 360-point circle with a LineRenderer. The circle shrinks from radius 8 toward 2.15 by
 * 0.1 per physics step and grows more opaque as it shrinks, then restarts at full size.
 */
using UnityEngine;

public class DrawRings : MonoBehaviour
{
    LineRenderer circle;
    float radius;
    Vector3[] positions = new Vector3[360];
    float maxRadius = 8;
    float minRadius = 2.15f;
    void Start()
    {
        circle = GetComponent<LineRenderer>();
        circle.positionCount = 360;
        radius = maxRadius;
        Gradient gradient = circle.colorGradient;
        GradientAlphaKey[] alphaKeys = gradient.alphaKeys;
        // Sets the first two alpha keys of the existing gradient to zero, which requires the
        // gradient to have at least two keys.
        alphaKeys[0].alpha = 0;
        alphaKeys[1].alpha = 0;
        gradient.alphaKeys = alphaKeys;
        circle.colorGradient = gradient;
    }

    void FixedUpdate()
    {
        Color temp;
        temp = new Color();
        temp.r = 0.4f;
        temp.g = 0.8f;
        temp.b = 1f;
        // Alpha rises from 0 at maxRadius to 1 at minRadius. At radius 5.075, halfway between,
        // alpha is 0.5.
        temp.a = 1 - (radius - minRadius) / (maxRadius - minRadius);
        circle.startColor = temp;
        circle.endColor = temp;
        if (radius >= minRadius)
            radius -= 0.1f;
        else
        {
            radius = maxRadius;
            // The reset step gets a fully transparent colour, so the jump back to full size is not
            // visible.
            circle.startColor = new Color();
            circle.endColor = new Color();
        }
        for (int i=0; i<360; i++)
        {
            float rad = ((float)i / 360) * 2 * Mathf.PI; //i/360 * 2 * PI
            // Sin for x and cos for y start the circle at the top and run clockwise.
            positions[i] = new Vector3(Mathf.Sin(rad) * radius, Mathf.Cos(rad) * radius, 0); // sin(2pi/360*i) * radius, cos(2pi/360 *i) * radius
        }
        circle.SetPositions(positions);
    }
}
