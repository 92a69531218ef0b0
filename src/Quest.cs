using UnityEngine;
using UnityEngine.UI;
using static PauseMenu;

public class Quest : MonoBehaviour
{
    private GameObject Player;
    public GameObject txt;

    // Start is called before the first frame update
    void Start()
    {
        Player = GameObject.Find("Player");
        txt = GameObject.FindGameObjectWithTag("Quest");
        txt.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerStay2D(Collider2D collision)
    {

        if (collision.gameObject == Player)
        {
            InteractionOnActive(true);
        }

    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject == Player)
        {
            InteractionOnActive(false);
        }

    }

    public void InteractionOnActive(bool a)//if true, text is enabled
    {
        if (a == true)
        {
            txt.SetActive(true);

        }
        else txt.SetActive(false);

    }

}
