using UnityEngine;

/// <summary>
/// Plays the sounds the other scripts ask for: each request is a PlayerPrefs flag set to 1, cleared
/// here when its clip is played.
/// </summary>
public class SoundScript : MonoBehaviour {

    // One clip for each request, in the same order.
    public AudioClip[] clips;

    string[] needs = { "NeedShot", "NeedBoom", "NeedOuch", "NeedThump", "NeedAlienHit", "NeedBomb", "NeedDuh", "NeedCheeseSound", "NeedJetSound" };

    void Start () {}
	
	void Update () {

        for(int i = 0; i < needs.Length; i++)
        {
            if(PlayerPrefs.GetInt(needs[i]) == 1)
            {
                PlayerPrefs.SetInt(needs[i], 0);
                GetComponent<AudioSource>().PlayOneShot(clips[i]);
            }
        }
    }
}
