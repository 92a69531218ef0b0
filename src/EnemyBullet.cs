/*
 * Finds the Player-tagged object at start and destroys itself after dissapear seconds. On touching
 * the player it deals damage through GlobalScore and is destroyed at once.
 */
using UnityEngine;

public class EnemyBullet : MonoBehaviour
{
    private GlobalScore score;
    private BasicEnemy basicEnemy;
    public GameObject player;
    public string Enemy;
    public int damage;
    public float dissapear;

    public Collider2D collider2D;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        score = player.GetComponent<GlobalScore>();
        Destroy(gameObject, dissapear);
        Debug.Log("Do smth");
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {

        Debug.Log("shot hit smth");

        if (collision.gameObject.tag == "Player")
        {
            // The collider is switched off first so further trigger contacts before destruction
            // cannot deal damage again.
            collider2D.enabled = false;
            Debug.Log("Shot hit Player");
            score.TakeDamage(damage,true);
            Destroy(gameObject);
        }
    }
}
