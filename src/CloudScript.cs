/*
 * Makes a jetpack puff that lives 2 seconds. Each frame it scales by (100/(100-10dt))^4, about
 * 1.0067 per frame at 60 fps. Its alpha fades as life/2, from 1 to 0, and the puff is destroyed
 * once life goes below 0.
 */
using UnityEngine;

public class CloudScript : MonoBehaviour {

    float life;

    void Start () {

       life = 2;

    }
	

	void Update () {

        life -= Time.deltaTime;


        Vector3 scal = transform.localScale;

        float grow = 100 / (100 - 10 * Time.deltaTime);
        scal *= grow * grow * grow * grow;




        transform.localScale = scal;

        Color col = GetComponent<SpriteRenderer>().color;
        col.a = life / 2;

        GetComponent<SpriteRenderer>().color = col;

        if (life < 0)
        {
            Destroy(gameObject);
        }
    }
}
