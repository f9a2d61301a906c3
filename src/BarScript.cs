/*
 * Animates the fuel bar. curfill eases toward Fuel/10 by a deltaTime fraction each frame, and the
 * bar's x-scale and its left-shifted position follow curfill, so a fuller tank draws a longer bar.
 */
using UnityEngine;

public class BarScript : MonoBehaviour {

    public float curfill;

    void Start () {
        curfill = 1;
    }

    void Update () {


        float fill = PlayerPrefs.GetInt("Fuel") / 10f;

        curfill = curfill + (fill - curfill) * Time.deltaTime;

        Vector3 scal = new Vector3(0.8f * curfill, 0.8f, 1);

        transform.localScale = scal;

        Vector3 pos = new Vector3(-7 - 1.9f * (1 - curfill), 3.6f, -0.2f);
        transform.position = pos;
    }
}
