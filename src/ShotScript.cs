using UnityEngine;

/// <summary>
/// Shot fired by the arm; enemies know it by this component, and a door it hits opens.
/// </summary>
public class ShotScript : MonoBehaviour {

    void Start () {}
	
	void Update () {}

    void OnCollisionEnter2D(Collision2D collision)
    {
        DoorScript door = collision.gameObject.GetComponent<DoorScript>();
        if(door)
        {
            door.TriggerDoor();
        }
    }
}
