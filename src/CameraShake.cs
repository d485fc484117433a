/*
 * On each left or right mouse click, jitters this camera with Perlin noise for 0.25 s, then snaps
 * it back to the CameraPos object's position. The shake strength is 0.2 while the PlayerStatus
 * counter is above 10, and 0.5 otherwise.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    PlayerStatus feverM;
    public float magnitude;
    Transform pos;

    private void Awake()
    {
        feverM = GameObject.Find("PlayerStatus").GetComponent<PlayerStatus>();
        pos = GameObject.Find("CameraPos").GetComponent<Transform>();
    }

    void Update()
    {
        if(feverM.counter>10)
        {
            magnitude = 0.2f;
        }
        else
        {
            magnitude = 0.5f;
        }
        if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
        {
            StartCoroutine(Shake(0.25f));
        }
    }

    IEnumerator Shake(float duration)
    {
        float elapsed = 0.0f;

        while (elapsed < duration)
        {

            elapsed += Time.deltaTime;
            float percentage = elapsed / duration;
            // damper stays at 1 for the first 75% of the shake, then falls linearly to 0. At
            // percentage 0.875, 4 × 0.875 − 3 = 0.5, so damper is 0.5.
            float damper = 1.0f - Mathf.Clamp(4.0f * percentage - 3.0f, 0.0f, 1.0f);
            float x = Mathf.PerlinNoise(Time.time * 10, 0) - 0.5f;
            float y = Mathf.PerlinNoise(0, Time.time * 10) - 0.5f;
            x *= damper * magnitude;
            y *= damper * magnitude;

            transform.Translate(x, y, 0);

            yield return null;
        }
        // Translate offsets add up over the frames, so the shake ends by snapping to CameraPos
        // rather than undoing each offset.
        transform.position = pos.transform.position;
    }
}
