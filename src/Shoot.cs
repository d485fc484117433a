/*
 * Rhythm shooting. Update derives the song position from the audio DSP clock and judges each click
 * against a beat window. An on-beat click sets fire, which the next FixedUpdate consumes to count
 * a combo hit, charge the shield and launch an Arrow or ENode toward the mouse. An off-beat click
 * resets the combo and spawns a cross. FixedUpdate also applies the fever colours.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Shoot : MonoBehaviour
{
    int count;
    public Rigidbody2D Arrow;
    public Rigidbody2D ENode;
    bool fire = false;
    public float fireForce;

    public enum BorderState
    {
        Changing,
        Showing,
        NotShowing
    }


    public float crotchet; // time of 1 beat
    public float songposition;
    public float offset;
    float startingTime;
    [HideInInspector]
    public bool theBeat;
    bool pulsing;
    private float recoverTime;
    private float theTime;
    public float pulseTime;
    GameObject indicator;
    public GameObject datRing;
    public GameObject datCross;
    GameObject vignette;

    public GameObject shield;
    Animator ani;
    public AudioSource wrong;
    PlayerStatus reference;
    void Awake()
    {
        ani = GetComponent<Animator>();
        // songposition is measured from the DSP time recorded here, not from scene load or
        // Time.time.
        startingTime = (float)AudioSettings.dspTime;
        reference = GameObject.Find("PlayerStatus").GetComponent<PlayerStatus>();
        recoverTime = 0f;
        indicator = GameObject.Find("Indicator");
        vignette = GameObject.Find("Vignette");
    }

    // Update is called once per frame
    void Update()
    {

        if(reference.upgrade_b == true)
        {
            // upgrade_b takes priority over upgrade_a. This code never sets Upgrade back to 0.
            ani.SetInteger("Upgrade", 2);
        }
        else if(reference.upgrade_a == true)
        {
            ani.SetInteger("Upgrade", 1);
        }

        // Offset keeps its Inspector value only when previouslv is 2. Otherwise it is forced to
        // 0.11 s before songposition is computed.
        if(reference.previouslv == 2)
        {

        }
        else
        {
            offset = 0.11f;
        }
        songposition = (float)AudioSettings.dspTime - offset - startingTime;
        if (recoverTime > 0)
        {
            recoverTime -= Time.deltaTime;
        }

        // The beat interval is a third of a second with upgrade_a and two thirds without, so the
        // guitaxe doubles the number of beats.
        if(reference.upgrade_a == true)
        {
            pulseTime = 0.33333333333f;
        }
        else
        {
            pulseTime = 0.66666666666f;
        }
        // crotchet is rewritten every frame, so its Inspector value has no effect. It is the
        // half-width of the hit window that judge uses.
        crotchet = 0.14f;
        theBeat = judge(songposition, pulseTime); 

        if(theBeat == true)
        {
            indicator.GetComponent<CanvasRenderer>().SetAlpha(1f);
            // pulsing stops a second vignette pulse from starting while one is still running.
            if(pulsing == false)
            {
                pulsing = true;
                StartCoroutine(pulse(0.3f));
            }

            
        }
        else
        {
            indicator.GetComponent<CanvasRenderer>().SetAlpha(0f);
        }

        if (Input.GetMouseButtonDown(0)|Input.GetMouseButtonDown(1))
        {
            // recoverTime gives a 0.2 s cooldown after any click, hit or miss. Clicks during the
            // cooldown do nothing at all.
            if(theBeat & recoverTime <= 0)
            {
                fire = true;
                theBeat = false;
                ani.SetBool("Shoot", true);
                
                // The Shoot animation flag is cleared 0.5 s later by normalAnimation.
                Invoke("normalAnimation", 0.5f);
                recoverTime = 0.2f;
            }
            else if(recoverTime <= 0)
            {
                reference.counter = 0;
                Vector2 mousepos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                mousepos = Camera.main.ScreenToWorldPoint(mousepos);
                Instantiate(datCross, mousepos, Quaternion.identity);
                recoverTime = 0.2f;
                wrong.Play();
            }

            
        }

        
        
    }

    void FixedUpdate()
    {
        // Clicks are read in Update but launched here in physics. The fire flag carries the click
        // across and is cleared, so each click fires exactly once.
        if (fire)
        {
            fire = false;
            reference.counter++;
            reference.shieldCount++;
            // The shield is spawned as a child of this object once 10 hits are banked and none
            // exists. Player_Controller.takeDamage spends it.
            if (reference.shieldCount >= 10 & GameObject.FindWithTag("Shield") == null & reference.upgrade_s)
            {
                Instantiate(shield, transform);
            }
            AudioSource _audio = GetComponent<AudioSource>();
            _audio.Play();

            Vector2 mousepos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            mousepos = Camera.main.ScreenToWorldPoint(mousepos);
            // Shoot Nodes
            Instantiate(datRing, mousepos, Quaternion.identity);
            // The direction is the mouse world position minus the player position, then
            // normalized. For example, an offset of (3, 4) becomes (0.6, 0.8), which is scaled by
            // fireForce.
            mousepos -= new Vector2(this.transform.position.x, this.transform.position.y);
            Rigidbody2D arrow;
            if(reference.upgrade_b == false)
            {
                arrow = Instantiate(Arrow, transform.position, Quaternion.identity);
            }
            else
            {
                arrow = Instantiate(ENode, transform.position, Quaternion.identity);
            }
            

            mousepos = mousepos / mousepos.magnitude;
            arrow.AddForce(mousepos * fireForce);
        }

        // During fever, the indicator, vignette and trail all take the current rainbow hue.
        // Outside fever they turn white and the trail is disabled.
        if(reference.counter > reference.threshold)       // change to magic mode
        {
            Color color = Color.HSVToRGB(reference.rainbow, 1f, 1f);
            indicator.GetComponent<Image>().color = color;
            vignette.GetComponent<Image>().color = color;
            GetComponent<TrailRenderer>().enabled = true;
            GetComponent<TrailRenderer>().endColor = color;
            GetComponent<TrailRenderer>().startColor = color;
            
        }
        else
        {
            indicator.GetComponent<Image>().color = new Color(1f,1f,1f);
            vignette.GetComponent<Image>().color = new Color(1f, 1f, 1f);
            GetComponent<TrailRenderer>().enabled = false;
            
        }

    }

    // This function is to judge whether it's on the rhythm
    // t is the time in the whole music, n is the time of 1 loop, c is the time which can be 
    // regared as on the rhythm
    bool judge(float t, float n)
    {
        // This is a window of crotchet on each side of every multiple of n. With n 0.667 and
        // crotchet 0.14: t 1.40 gives t%n 0.067, a hit. t 1.00 gives 0.333 on both sides, a miss.
        return n-t%n<=crotchet||t%n <=crotchet;
    }
    
    // Load the animation back to normal
    void normalAnimation()
    {
        ani.SetBool("Shoot", false);
    }

    /// <summary>
    /// Over t seconds, the vignette grows from 1800x1000 to 4600x3000. For example, halfway it is
    /// 3200x2000. pulsing is cleared at the end so the next beat can pulse again.
    /// </summary>
    IEnumerator pulse(float t)
    {
        float elapsed = 0.0f;

        while (elapsed < t)
        {
            elapsed += Time.deltaTime;
            float tmp = elapsed / t;
            float frameW = Mathf.Lerp(1800,4600, tmp);
            float frameH = Mathf.Lerp(1000, 3000, tmp);
            vignette.GetComponent<RectTransform>().sizeDelta = new Vector2(frameW, frameH);
            yield return null;
        }

        pulsing = false;


        yield break;
    }
}
