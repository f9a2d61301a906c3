using UnityEngine;

/// <summary>
/// Sits on the "Sky" object of the game scene: starts a fresh game when asked, records the level's
/// starting health and fuel, lays the ground and shows health out of 10.
/// </summary>
public class LandMaker : MonoBehaviour {

    public Transform land;
    public Transform health;

    void Start () {

        // The start button marks a fresh game: level 1, full health and fuel, the whole robot.
        if(PlayerPrefs.GetInt("JustStarting") == 1)
        {
            PlayerPrefs.SetInt("JustStarting", 0);
            PlayerPrefs.SetInt("Level", 1);
            PlayerPrefs.SetInt("Health", 10);
            PlayerPrefs.SetInt("Fuel", 10);
            PlayerPrefs.SetInt("Dying", 0);
            PlayerPrefs.SetInt("HasHead", 1);
            PlayerPrefs.SetInt("HasArm", 1);
            PlayerPrefs.SetInt("HasPack", 1);
            PlayerPrefs.SetInt("NumLegs", 2);
        }

        // Retry restarts the level from these.
        PlayerPrefs.SetInt("LevelStartHealth", PlayerPrefs.GetInt("Health"));
        PlayerPrefs.SetInt("LevelStartFuel", PlayerPrefs.GetInt("Fuel"));

        // One row of 1 x 1 blocks whose top is at -4.
        for(int x = -9; x <= 9; x++)
        {
            Instantiate(land, new Vector3(x, -4.5f), Quaternion.identity);
        }

        DoHealth();
    }
	
	void Update () {}

    public void DoHealth()
    {
        float fill = PlayerPrefs.GetInt("Health") / 10f;

        health.localScale = new Vector3(0.8f * fill, 0.8f, 1);

        // Shifts left as it shrinks so the bar's left edge stays fixed, as the fuel bar does.
        health.position = new Vector3(-7 - 1.9f * (1 - fill), 3.0f, -0.2f);
    }
}
