/*
 * Moves an enemy that drifts between random points dropping bombs, and tumbles after a shot hits
 * it. Normally, each time timer runs out it picks a target in x -5..5 and y -2..3 and a new wait
 * of 0.5–3 s, and closes a deltaTime fraction of the gap each frame. A ShotScript collision
 * switches it to falling for 3 s. While falling it keeps its last x step, accelerates downward and
 * stops at y -3.6.
 */
using UnityEngine;

public class EnemyScript : MonoBehaviour {

    public Transform bomb;
    private float timer;
    private float shottimer;
    private Vector3 targetpoint;
    private bool falling;
    private float fallvel;
    private float lastxvel;
    private bool stuck;

    void Start () {}
	
	void Update () {


        Vector3 place = transform.position;

        if (falling)
        {
            timer -= Time.deltaTime;

            // lastxvel is a per-frame step taken at the moment of the hit, not scaled by deltaTime
            // while falling.
            place.x += lastxvel;



            // stuck makes NeedThump fire only once per fall, the first frame below -0.3. The hit
            // handler resets stuck for the next fall.
            if(place.y < -0.3 && stuck == false)
            {
                stuck = true;
                PlayerPrefs.SetInt("NeedThump", 1);
            }

            place.y += fallvel;
            if(place.y < -3.6)
            {
                place.y = -3.6f;
                lastxvel = 0;
            }

            fallvel -= 0.5f * Time.deltaTime;
                transform.position = place;

            if (timer < 0)
            {
                falling = false;
                transform.rotation = Quaternion.identity;

            }
            return;
        }



                

        timer -= Time.deltaTime;

        if(timer < 0)
        {
            targetpoint.x = Random.Range(-5f, 5f);
            targetpoint.y = Random.Range(-2f, 3f);
            timer = Random.Range(0.5f, 3f);
        }




        place.x += (targetpoint.x - place.x) * Time.deltaTime;
       
        lastxvel = (targetpoint.x - place.x) * Time.deltaTime;

            place.y += (targetpoint.y - place.y) * Time.deltaTime;

        transform.position = place;

        shottimer -= Time.deltaTime;

        // After the cooldown, a bomb drops with chance 2dt/3 per frame, on average once per 1.5 s.
        // The next cooldown is 0.3 + 0.1·Level, e.g. 0.6 s at Level 3.
        if(shottimer < 0 && Random.Range(0f,3)<2*Time.deltaTime)
        {

            Instantiate(bomb, new Vector3(transform.position.x + Random.Range(-0.1f, 0.1f), transform.position.y - 0.7f, -0.5f), Quaternion.identity);
            PlayerPrefs.SetInt("NeedBomb", 1);

            shottimer = 0.3f + 0.1f * PlayerPrefs.GetInt("Level");

        }




		
	}

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.GetComponent<ShotScript>())
        {

            transform.Rotate(0, 0, Random.Range(-40f, 40f));
            falling = true;
            fallvel = 0.1f;
            timer = 3;
            PlayerPrefs.SetInt("NeedAlienHit", 1);

            stuck = false;

        }
    }




}
