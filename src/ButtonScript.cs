using UnityEngine;
using UnityEngine.SceneManagement;


/// <summary>
/// Menu button; ButtonID selects the action, and unknown IDs do nothing.
/// </summary>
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
            // Marks a fresh game so the game scene can initialise its state.
            PlayerPrefs.SetInt("JustStarting",1);
            SceneManager.LoadScene("Game");
            return;
        }
        if (ButtonID == 5)
        {
            // Restarts the level with the health and fuel recorded when it began.
            PlayerPrefs.SetInt("Health", PlayerPrefs.GetInt("LevelStartHealth"));
            PlayerPrefs.SetInt("Fuel", PlayerPrefs.GetInt("LevelStartFuel"));
            SceneManager.LoadScene("Game");
            // LoadScene completes on a later frame, so clearing Dying after the call still happens
            // before the new scene runs.
            PlayerPrefs.SetInt("Dying", 0);
            return;
        }
        if (ButtonID == 6)
        {
            // Full reset to 10 health and 10 fuel.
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


    }

    }
