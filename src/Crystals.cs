/*
 * Counts collected crystals across scenes in PlayerPrefs. Touching an object tagged Crystal1 to
 * Crystal4 plays a sound, adds one to the stored float, hides that crystal and saves the count as
 * both a float and a string. The string drives the CrysCount label and, once it reads 4, hides
 * Background_HUB. Crystal references and the stored string are re-read on every scene load and
 * every frame. All preferences are wiped on quit, so the count lasts for one session only.
 */
using UnityEngine;
using TMPro;

using UnityEngine.SceneManagement;

public class Crystals : MonoBehaviour
{
    public GameObject Crystal1, Crystal2, Crystal3, Crystal4;

    public float CrystalCounter;

    public TextMeshProUGUI CrysCount;

    public string currentCount;

    public string textPro;

    public GameObject background;

    [SerializeField]
    private AudioSource CrystallSound;

    void Start()
    {
        Debug.Log("Current Crystals collected: " + CrystalCounter);
        Debug.Log(PlayerPrefs.GetFloat("Crystalcounter"));

        // FindGameObjectWithTag returns null when no active object carries the tag, for example
        // after that crystal has been hidden.
        Crystal1 = GameObject.FindGameObjectWithTag("Crystal1");
        Crystal2 = GameObject.FindGameObjectWithTag("Crystal2");
        Crystal3 = GameObject.FindGameObjectWithTag("Crystal3");
        Crystal4 = GameObject.FindGameObjectWithTag("Crystal4");

        background = GameObject.Find("Background_HUB");

        currentCount = PlayerPrefs.GetString("Crystalcounter");

        CrysCount = GameObject.Find("CrysCount").GetComponent<TextMeshProUGUI>();



    }

    void Update()
    {
        // Awake runs again every frame, re-reading the stored string and rewriting the label, so
        // the label always shows the saved count.
        Awake();
        // This compares text, not a number. The saved string must be exactly "4", which is what
        // Save writes after the fourth pickup, because 4f.ToString() gives "4".
        if (currentCount == "4") {background.SetActive(false);}
    }

    public void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Crystal1")
        {
            CrystallSound.Play();
            Debug.Log("LOL");
            // The count continues from the stored float rather than the field. With nothing
            // stored, GetFloat returns 0, so the first crystal gives 1.
            CrystalCounter = PlayerPrefs.GetFloat("CrystalcounterTOP");
            CrystalCounter++;
            Debug.Log(CrystalCounter);
            CrysCount.text = CrystalCounter.ToString();
            Crystal1.SetActive(false);
            Save();
        }
        else if (coll.gameObject.tag == "Crystal2")
        {
            CrystallSound.Play();
            CrystalCounter = PlayerPrefs.GetFloat("CrystalcounterTOP");
            CrystalCounter++;
            Debug.Log(CrystalCounter);
            CrysCount.text = CrystalCounter.ToString();
            Crystal2.SetActive(false);
            Debug.Log("LOL2");
            Save();

        }
        else if (coll.gameObject.tag == "Crystal3")
        {
            CrystallSound.Play();
            CrystalCounter = PlayerPrefs.GetFloat("CrystalcounterTOP");
            CrystalCounter++;
            CrysCount.text = CrystalCounter.ToString();
            Crystal3.SetActive(false);
            Save();
        }
        else if (coll.gameObject.tag == "Crystal4")
        {
            CrystallSound.Play();
            CrystalCounter = PlayerPrefs.GetFloat("CrystalcounterTOP");
            CrystalCounter++;
            CrysCount.text = CrystalCounter.ToString();
            Crystal4.SetActive(false);
            Save();
        }

    }

    private void OnApplicationQuit()
    {
        PlayerPrefs.DeleteAll();
        Debug.Log("Deleted all");
    }

    public void Save()
    {
        // Two copies are written: the string feeds the label and the background check, and the
        // float feeds the next pickup's increment.
        currentCount = CrystalCounter.ToString();
        PlayerPrefs.SetString("Crystalcounter", currentCount);
        PlayerPrefs.SetFloat("CrystalcounterTOP", CrystalCounter);
        PlayerPrefs.Save();

        Debug.Log("Saved " + CrystalCounter);


    }

    private void OnEnable()
    {

        // The handler is added here and removed in OnDisable, so a disabled or destroyed object is
        // not called on later scene loads.
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {

        Crystal1 = GameObject.FindGameObjectWithTag("Crystal1");
        Crystal2 = GameObject.FindGameObjectWithTag("Crystal2");
        Crystal3 = GameObject.FindGameObjectWithTag("Crystal3");
        Crystal4 = GameObject.FindGameObjectWithTag("Crystal4");


        currentCount = PlayerPrefs.GetString("Crystalcounter");
        GameObject.Find("CrysCount");

        Debug.Log("Took" + CrystalCounter + " with you");


    }

    private void OnDisable()
    {

        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    private void Awake()
    {
        
        Crystal1 = GameObject.FindGameObjectWithTag("Crystal1");
        Crystal2 = GameObject.FindGameObjectWithTag("Crystal2");
        Crystal3 = GameObject.FindGameObjectWithTag("Crystal3");
        Crystal4 = GameObject.FindGameObjectWithTag("Crystal4");

        currentCount = PlayerPrefs.GetString("Crystalcounter");

        Debug.Log("Took" + CrystalCounter + " with you");
        CrysCount.text = currentCount;
    }
}
