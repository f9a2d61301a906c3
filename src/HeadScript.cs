/*
 * Removes the head at scene start when the HasHead pref is 0.
 */
using UnityEngine;

public class HeadScript : MonoBehaviour {

    void Start () {

        if(PlayerPrefs.GetInt("HasHead") == 0)
        {
            Destroy(gameObject);
        }

    }
	
	void Update () {}
}
