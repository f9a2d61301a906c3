/*
 * Runs the action chosen by a menu button's ButtonID when it is clicked. IDs 1 and 10 switch
 * scenes. ID 2 starts a new game by setting JustStarting. ID 5 retries with the LevelStartHealth
 * and LevelStartFuel values, and ID 6 restarts with 10 health and 10 fuel. IDs 3, 4, 7 and 8 scrap
 * a part through Scrap. Any other ID does nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class ButtonScript : MonoBehaviour {

    public int ButtonID;

    void Start () {}
	
	void Update () {}

    void OnMouseDown()
    {
        if(ButtonID == 1)
        {
            SceneManager.LoadScene("Instructions");
            return;
        }
        if (ButtonID == 2)
        {
            PlayerPrefs.SetInt("JustStarting",1);
            SceneManager.LoadScene("Game");
            return;
        }
        if (ButtonID == 5)
        {
            PlayerPrefs.SetInt("Health", PlayerPrefs.GetInt("LevelStartHealth"));
            PlayerPrefs.SetInt("Fuel", PlayerPrefs.GetInt("LevelStartFuel"));
            SceneManager.LoadScene("Game");
            // Written after LoadScene; a plain LoadScene finishes on a later frame, so Dying is 0
            // before the Game scene's scripts read it.
            PlayerPrefs.SetInt("Dying", 0);
            return;
        }
        if (ButtonID == 6)
        {
            PlayerPrefs.SetInt("Health", 10);
            PlayerPrefs.SetInt("Fuel", 10);
            SceneManager.LoadScene("Game");
            PlayerPrefs.SetInt("Dying", 0);
            return;
        }
        if (ButtonID == 10)
        {
            SceneManager.LoadScene("Title");
            return;
        }
        // Scrap choice: 3 head, 4 arm, 7 pack, 8 one leg.
        if (ButtonID == 3)
        {
            Scrap("HasHead");
            return;
        }
        if (ButtonID == 4)
        {
            Scrap("HasArm");
            return;
        }
        if (ButtonID == 7)
        {
            Scrap("HasPack");
            return;
        }
        if (ButtonID == 8)
        {
            Scrap("NumLegs");
            return;
        }


    }

    // Takes one of the part away and starts the next level; a part already gone can't be scrapped.
    void Scrap(string part)
    {
        int left = PlayerPrefs.GetInt(part);
        // With nothing left, no scene loads and the player stays on this screen to pick again. An
        // example is NumLegs 2 becoming 1, which switches GuyScript to hopping.
        if (left > 0)
        {
            PlayerPrefs.SetInt(part, left - 1);
            SceneManager.LoadScene("Game");
        }
    }

    }
