using UnityEngine;
using UnityEngine.SceneManagement;

public class TeleportSound : MonoBehaviour
{
    [SerializeField] private AudioSource teleportSound;

    // Start is called before the first frame update
    void Start()
    {

    }



    // Update is called once per frame
    void Update()
    {

    }



}
