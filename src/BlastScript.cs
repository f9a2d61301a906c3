/*
 * Applies one blast's damage when it spawns, then animates it. Start checks whether the first
 * object tagged Guy is within 0.8 horizontally and 1.1 vertically of the blast. If so, it lowers
 * Health by one and sets NeedOuch. It also sets Dying when Health falls below 1, and calls
 * DoHealth on the first Sky-tagged object's LandMaker. Each frame the blast then grows, flickers
 * in color and spins at random until it is too large.
 */
using UnityEngine;

public class BlastScript : MonoBehaviour {

    SpriteRenderer spr;
    Vector3 opos;

    void Start ()
    {

        opos = transform.position;

        GameObject[] gos;

        gos = GameObject.FindGameObjectsWithTag("Guy");

        Vector3 guy = gos[0].transform.position;

        float dist = Mathf.Abs(guy.x - opos.x);

        if (dist<0.8f)
        {
            Debug.Log("Close enough X");
            dist = Mathf.Abs(guy.y - opos.y);
            if(dist<1.1f)
            {
                Debug.Log("Close enough Y"+dist);

                int health = PlayerPrefs.GetInt("Health");
                health--;
                PlayerPrefs.SetInt("NeedOuch", 1);
                PlayerPrefs.SetInt("Health",health);



                if(health<1)
                {
                    PlayerPrefs.SetInt("Dying", 1);

                }

                gos = GameObject.FindGameObjectsWithTag("Sky");
                gos[0].GetComponent<LandMaker>().DoHealth();
            }
            else
            {
                Debug.Log("NOT Close enough Y"+dist);
            }

        }
        else
        {
            Debug.Log("MISS X "+dist);
        }



    }
	

	void Update ()
    {

        spr = GetComponent<SpriteRenderer>();

        Color col = new Color(Random.Range(0.6f, 1.0f), Random.Range(0.5f, 0.8f), 0.5f);
        spr.color = col;

        Vector3 scal = transform.localScale;

        scal.x = scal.x * (1 + 4 * Time.deltaTime);
        // y copies x so the blast stays square. Starting from BombScript's 0.2, a factor of
        // (1+4dt) is about 1.067 per frame at 60 fps, so x passes 0.6 after about 17 frames,
        // roughly 0.28 s.
        scal.y = scal.x;

        transform.localScale = scal;

        if (scal.x > 0.6f)
        {
            Destroy(gameObject);
        }

        transform.rotation = Quaternion.identity;
        transform.Rotate(new Vector3(0, 0, Random.Range(-180f, 180f)));
    }

 }
