/*
 * A portal that, when collided with, loads a scene chosen by its own GameObject name. Before
 * loading, it saves GlobalScore and WeaponHolderScript state so their Start in the next scene can
 * restore it. It then subscribes OnSceneLoaded. When the new scene has loaded, that handler plays
 * the arrival sound on the Portal_Hub object (or on Grid in Hub-World) and unsubscribes itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Portal_Script : MonoBehaviour
{
    public GameObject portal1;
    public GameObject portal2;
    public GameObject portal3;
    public GameObject portal4;
    public GameObject portal5;
    private GlobalScore globalScore;
    private WeaponHolderScript weaponHolder;


    [SerializeField] private AudioSource teleportSound;




    void Start()
    {
        // Find returns null when no object has that name, and calling GetComponent on null throws,
        // so each scene with a portal needs objects named Player and WeaponHolder.
        globalScore = GameObject.Find("Player").GetComponent<GlobalScore>();
        weaponHolder = GameObject.Find("WeaponHolder").GetComponent<WeaponHolderScript>();
        portal1 = GameObject.Find("Portal_Snow");
        portal2 = GameObject.Find("Portal_Plains");
        portal3 = GameObject.Find("Portal_Dessert");
        portal4 = GameObject.Find("Portal_Jungle");
        portal5 = GameObject.Find("BossPortal");
    }

    // Update is called once per frame
    void Update()
    {

    }


    public void OnCollisionEnter2D(Collision2D collision)
    {

        // The name must match exactly; any other name only logs a message. Every branch follows
        // the same steps and differs only in the scene it loads.
        if (this.gameObject.name == "Portal_Snow")
        {
            globalScore.Save();
            weaponHolder.Save();
            SceneManager.LoadScene("World_Snow");
          // Subscribing after LoadScene still works, because LoadScene finishes on a later frame,
          // so sceneLoaded has not fired yet.
          SceneManager.sceneLoaded += OnSceneLoaded;
        }
        else if (this.gameObject.name == "Portal_Plains")
        {
            globalScore.Save();
            weaponHolder.Save();
            SceneManager.LoadScene("World_Plains");
            SceneManager.sceneLoaded += OnSceneLoaded;
        }
        else if (this.gameObject.name == "Portal_Dessert")
        {
            globalScore.Save();
            weaponHolder.Save();
            SceneManager.LoadScene("World_Desert");
            SceneManager.sceneLoaded += OnSceneLoaded;
        }
        else if (this.gameObject.name == "Portal_Jungle")
        {
            globalScore.Save();
            weaponHolder.Save();
            SceneManager.LoadScene("World_Jungle");
            SceneManager.sceneLoaded += OnSceneLoaded;
        }
        else if (this.gameObject.name == "Portal_Hub")
        {
            globalScore.Save();
            weaponHolder.Save();
            SceneManager.LoadScene("Hub-World");
            SceneManager.sceneLoaded += OnSceneLoaded;
        }
        else if (this.gameObject.name == "BossPortal")
        {
            globalScore.Save();
            weaponHolder.Save();
            SceneManager.LoadScene("World_Boss");
            SceneManager.sceneLoaded += OnSceneLoaded;
        }
        else Debug.Log("FEHLER");
    }

    /// <summary>
    /// Runs for the first scene loaded after a collision and removes itself at the end, so later
    /// loads don't play the sound again. For World_Boss no branch matches, so nothing plays, but it
    /// still unsubscribes.
    /// </summary>
    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {

      Debug.Log("OnSceneLoaded2");
      if (scene.name == "World_Snow")
      {
        Debug.Log("OnSceneLoaded");
        // The AudioSource is taken from the same GameObject as the Portal_Script, so the new scene
        // needs a Portal_Hub object carrying both.
        GameObject.Find("Portal_Hub").GetComponent<Portal_Script>().GetComponent<AudioSource>().Play();

      }
      else if (scene.name == "Hub-World")
      {
        GameObject.Find("Grid").GetComponent<TeleportSound>().GetComponent<AudioSource>().Play();
      }
      else if (scene.name == "World_Plains")
      {
        GameObject.Find("Portal_Hub").GetComponent<Portal_Script>().GetComponent<AudioSource>().Play();
      }

      else if (scene.name == "World_Desert")
      {
        GameObject.Find("Portal_Hub").GetComponent<Portal_Script>().GetComponent<AudioSource>().Play();
      }

      else if (scene.name == "World_Jungle")
      {
        GameObject.Find("Portal_Hub").GetComponent<Portal_Script>().GetComponent<AudioSource>().Play();
      }
      SceneManager.sceneLoaded -= OnSceneLoaded;
    }


    /// <summary>
    /// Plays the serialized teleportSound on demand; it is separate from the scene-load sounds
    /// above.
    /// </summary>
    public void PlaySounds()
    {
        teleportSound.Play();
    }
}
