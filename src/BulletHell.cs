/*
 * Fires repeating bullet barrages from this object's position and steps through the Barrages array
 * with a countdown between waves. When the timer runs out, Update starts one SpawnBarrage
 * coroutine per array of the current entry, resets the timer to that entry's waitingTime and moves
 * count to the next entry, wrapping to 0. Each coroutine fires bullets_per_array bullets at
 * fire_rate per second and turns its angle by a spin that swings between plus and minus
 * max_spin_speed. It can also add a mirrored bullet flying the opposite way.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BulletHell : MonoBehaviour
{
    public enum SpawnState { Spawning, Waiting};

    [System.Serializable]
    public class Hell
    {
        public int bullets_per_array;
        [Tooltip("number of arrays")]
        public int total_arrays;
        [Tooltip("spread in degrees")]
        public int array_spread;
        [Tooltip("spin speed in degrees")]
        public float spin_speed;
        public float speed_change; //speed of speed change
        public float max_spin_speed; //min and max of spin_speed
        [Tooltip("bullets per sec")]
        public float fire_rate;
        public int bullet_speed;
        public Rigidbody2D bullet;
        public float waitingTime;
        public bool mirror;
    }

    public Hell[] Barrages;
    public float timeTillNextWave;

    private int count;
    private int arrayCount;

    private void Awake()
    {
        count = 0;
    }

    void Update()
    {
        if (timeTillNextWave <= 0)
        {
            // arrayCount is shared by the coroutines started below. Each one reads and increments
            // it before its first yield, so array k starts at k times array_spread degrees.
            arrayCount = 0;
            timeTillNextWave = Barrages[count].waitingTime;
            for (int i = 0; i < Barrages[count].total_arrays; i++)
            {
                StartCoroutine(SpawnBarrage(Barrages[count]));
            }
            if (count < Barrages.Length - 1)
                count += 1;
            else
                count = 0;
        }
        else
        {
            timeTillNextWave -= Time.deltaTime;
        }
    }

    IEnumerator SpawnBarrage(Hell barrage)
    {
        float angle = barrage.array_spread * arrayCount;
        arrayCount += 1;
        float spin = barrage.spin_speed;
        bool flag = true;
        // Read through count, not barrage. StartCoroutine runs this part before count advances, so
        // it still refers to the barrage passed in.
        bool mir = Barrages[count].mirror;
        for (int i = 0; i < barrage.bullets_per_array; i++)
        {
            angle += spin;
            if (angle >= 360f)
                angle -= 360f;
            // flag reverses the direction of spin whenever spin passes plus or minus
            // max_spin_speed. With spin 10, speed_change 1 and max 12, spin falls 10, 9 and on
            // down to -13, then rises again.
            if (spin > barrage.max_spin_speed)
                flag = true;
            if (spin < -barrage.max_spin_speed)
                flag = false;

            if(!flag)
                spin += barrage.speed_change;
            else
                spin -= barrage.speed_change;

            Rigidbody2D clone = Instantiate(barrage.bullet, (Vector2)transform.position, Quaternion.Euler(0, 0, angle));
            // Converts degrees to radians. dir is already unit length, so the division below
            // leaves it unchanged.
            float radian = (angle / 360f) * 2 * Mathf.PI;
            Vector2 dir = new Vector2(Mathf.Cos(radian), Mathf.Sin(radian));
            dir = dir / dir.magnitude;
            clone.AddForce(dir * barrage.bullet_speed);
            if (mir)
            {
                Rigidbody2D mirrored = Instantiate(barrage.bullet, (Vector2)transform.position, Quaternion.Euler(0, 0, angle));
                mirrored.AddForce(-dir * barrage.bullet_speed);
            }
            // fire_rate is bullets per second. For example, 20 gives 0.05 s between shots, and 0
            // gives an infinite wait.
            yield return new WaitForSeconds(1f / barrage.fire_rate);
        }
    }

}
