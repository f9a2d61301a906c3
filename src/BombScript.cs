/*
 * Makes a bomb explode on its first collision with anything other than another bomb or an enemy.
 * It sets NeedBoom, spawns a blast 0.2 below itself at scale 0.2, where BlastScript checks for
 * damage, and destroys itself.
 */
using UnityEngine;

public class BombScript : MonoBehaviour {

    public Transform blast;

    void Start () {}
	

	void Update () {}

    void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.GetComponent<BombScript>())
        { return; }
        if (collision.gameObject.GetComponent<EnemyScript>())
        { return; }


        PlayerPrefs.SetInt("NeedBoom", 1);

        Vector3 apos = transform.position;
        apos.y = apos.y - 0.2f;

        Transform blast2 = Instantiate(blast, apos, Quaternion.identity);

        Vector3 size = new Vector3(0.2f, 0.2f, 1);
        blast2.localScale = size;

        Destroy(gameObject);
    }


}
