/*
 * Makes the jetpack give off a cloud trail, and destroys it when HasPack is 0. GuyScript calls
 * StartCloud on each jump, which arms a one-second timer. While that timer runs, Update spawns a
 * cloud every 0.05 s, about 20 puffs per jump, each jittered just below the pack.
 */
using UnityEngine;

public class JetPackScript : MonoBehaviour {

    public Transform cloud;

    public float timer;
    public float subtimer;

    void Start ()
    {

        if (PlayerPrefs.GetInt("HasPack") == 0)
        {
            Destroy(gameObject);
        }
    }
	

	void Update () {

        if(timer>0)
        {
            subtimer -= Time.deltaTime;
            timer -= Time.deltaTime;

            if(subtimer<0)
            {
                subtimer = 0.05f;
                MakeCloud();
            }
        }
		
	}


    public void StartCloud()
    {
        // Restarting only the timer lets a jump during a trail extend it. subtimer carries over,
        // so the first puff may wait up to 0.05 s.
        timer = 1;
    }

    public void MakeCloud()
    {
        Transform cd = Instantiate(cloud, new Vector3(transform.position.x + Random.Range(-0.1f, 0.1f), transform.position.y - 0.2f, -3), Quaternion.identity);
        cd.Rotate(new Vector3(0, 0, Random.Range(-90, 90)));



    }
}
