/*
 * Makes a door shrink away after TriggerDoor. That call sets timer to 1, and each frame the timer
 * falls. Height scales by timer and width by timer·0.47/0.95, and the door is destroyed once timer
 * goes below 0.
 */
using UnityEngine;

public class DoorScript : MonoBehaviour {

    private bool dying;
    private float timer;

    void Start () {}
	

	void Update () {

        if(dying)
        {

            timer -= Time.deltaTime;

        Vector3 scale = new Vector3(timer * 0.47f/0.95f, timer, 1);

            transform.localScale = scale;


            if (timer<0)
            {
                Destroy(gameObject);
            }

            
        }

    }


    public void TriggerDoor()
    {
        timer = 1;
        dying = true;

    }

}
