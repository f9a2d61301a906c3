/*
 * Turns the arm toward the mouse's horizontal position and fires shots along it. Start removes the
 * arm when the HasArm pref is 0. Update maps mouse x to an angle between -90 and 90 degrees,
 * mirrored by the parent GuyScript's facing. On Fire1 it spawns a shot 0.6 out along the arm,
 * moving at speed 3, and sets NeedShot.
 */
using UnityEngine;

public class ArmScript : MonoBehaviour {

    public Transform shot;

    void Start () {

        if(PlayerPrefs.GetInt("HasArm") == 0)
        {
            Destroy(gameObject);
        }

    }

    // Update is called once per frame
    void Update () {



        float sin;
        float cos;

        Vector3 mouse = Input.mousePosition;
        float xpos = mouse.x / Screen.width;

        // Widens the range so the clamp is reached before the screen edge: xpos 0 becomes -0.2 and
        // 1 becomes 1.2, so with facing 1, rot = 90 - 216 = -126, clamped to -90.
        xpos = -0.2f + 1.4f * xpos;

        float rot;

        int facing = GetComponentInParent<GuyScript>().facing;

        if(facing<0)
        {
            rot = -90 + 180 * xpos;
        }
        else
        {
            rot = 90 - 180 * xpos;
        }

        if(rot<-90)
        {
            rot = -90;
        }
        if(rot>90)
        {
            rot = 90;
        }




        transform.rotation = Quaternion.identity;
        transform.Rotate(new Vector3(0, 0, rot));

        cos = Mathf.Cos(Mathf.Deg2Rad * rot);
        sin = Mathf.Sin(Mathf.Deg2Rad * rot);

        // With facing 1, -sin and cos form the rotated arm's up axis, so the shot leaves along the
        // arm.
        if(facing==1)
        {
            sin = -sin;
        }

        if(Input.GetButtonDown("Fire1"))
        {
            Transform newshot = Instantiate(shot, new Vector3(transform.position.x + 0.6f * sin,transform.position.y + 0.6f*cos), Quaternion.identity);
            newshot.GetComponent<Rigidbody2D>().velocity = new Vector3(sin * 3, cos * 3, 0);
            PlayerPrefs.SetInt("NeedShot", 1);
        }



    }
}
