/*
 * Runs the pause, settings, sound and death-screen panels. Start finds Player and WeaponHolder by
 * name, fills the resolution dropdown, and applies the slider volumes to the mixer. The
 * pausebutton switches between Pause and Resume using the static gameIsPaused. The static
 * pauseDisabled, set by ActivateDeathscreen, stops the pause menu from opening. Each submenu hides
 * the pause panel and focuses a default button for controller navigation. Buttons that leave the
 * scene set Time.timeScale back to 1.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Audio;

public class PauseMenu : MonoBehaviour
{
  public GlobalScore globalScore;
  public WeaponHolderScript weaponHolder;
  public GameObject Player;
  /// <summary>
  /// These are static, so they survive scene loads; Restart and MainmenuButton reset them.
  /// </summary>
  public static bool gameIsPaused = false; // checks wether game is paused on startup
  public static bool pauseDisabled = false;


  public GameObject pauseMenuUI;  // reference to pauseMenu
  public GameObject settingsMenu; // reference to settingsMenu
  public GameObject deathScreen; // reference to deathScreen
  public GameObject Overlay; // reference to normal overlay
  public GameObject Panel; // reference to black background panel
  public GameObject soundsMenu; // reference to sound settings menu

  public GameObject mainButtonPause;
  public GameObject mainButtonSettings;
  public GameObject mainButtonDeathScreen;
  public GameObject mainButtonSounds;
  public Dropdown resDropdown;
  public AudioMixer mixer;

  public Slider musicSlider;
  public Slider effectsSlider;
  public Slider masterSlider;

  private Resolution[] resolutions;

  public void Start(){
    globalScore = GameObject.Find("Player").GetComponent<GlobalScore>();
    weaponHolder = GameObject.Find("WeaponHolder").GetComponent<WeaponHolderScript>();
    Player = GameObject.Find("Player");
    resolutions = Screen.resolutions;

    resDropdown.ClearOptions();

    List<string> options = new List<string>();

    int curResIndex = 0;

    // Each dropdown index equals its index in resolutions, which SetRes depends on. If no entry
    // matches the current screen, index 0 is selected. If several entries match, the last one
    // wins.
    for (int i = 0; i < resolutions.Length; i++){
      string option = resolutions[i].width.ToString() + " x " + resolutions[i].height.ToString();
      options.Add(option);

      if (resolutions[i].width == Screen.currentResolution.width){
        if(resolutions[i].height == Screen.currentResolution.height){
          curResIndex = i;
        }
      }
    }
    resDropdown.AddOptions(options);
    resDropdown.value = curResIndex;
    resDropdown.RefreshShownValue();

    SetMasterVolume();
    SetEffectsVolume();
    SetMusicVolume();
  }

    public void Update()
    {
        if (Input.GetButtonUp("pausebutton"))
        {
            if (gameIsPaused)
            {
                Resume();
            }
            else
            {
                Pause();
            }
        }
    }

    public void Resume()
    {
      globalScore.paused = false;
      pauseMenuUI.SetActive(false);
      settingsMenu.SetActive(false);
      Time.timeScale = 1f;
      gameIsPaused = false;
      Overlay.SetActive(true);
      Panel.SetActive(false);
      soundsMenu.SetActive(false);
    }
    // pause game
    public void Pause()
    {
      // paused is set before the pauseDisabled check. After death, pressing pause still marks
      // GlobalScore as paused while no menu opens and gameIsPaused stays false.
      globalScore.paused = true;
      if (pauseDisabled == false)
      {
        pauseMenuUI.SetActive(true);
        Time.timeScale = 0f;
        gameIsPaused = true;
        Overlay.SetActive(false);
        // The selection is cleared and then set, so the pause menu's main button gets focus for
        // controller or keyboard navigation.
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(mainButtonPause);
        Panel.SetActive(true);
      }
    }

    // buttons:
    public void Restart()
    {
      pauseDisabled = false;
      gameIsPaused = false;
      // This only resets the statics and timeScale. Unlike Revive, it saves nothing before
      // reloading.
      SceneManager.LoadScene("MainGame");
      Time.timeScale = 1f;
    }
    public void MainmenuButton()
    {
      gameIsPaused = false;
      SceneManager.LoadScene("MainMenu");
      Time.timeScale = 1f;
    }
    public void SettingsButton()
    {
      pauseMenuUI.SetActive(false);
      OpenSettingsMenu();
    }
    public void SettingsBackButton()
    {
      settingsMenu.SetActive(false);
      OpenPauseMenu();
    }
    /// <summary>
    /// Log10(vol) times 20 turns the linear slider value into decibels for the exposed mixer
    /// parameter. A value of 1 gives 0 dB, 0.5 gives about -6 dB, and 0.1 gives -20 dB.
    /// </summary>
    public void SetMasterVolume()
    {
      float vol = masterSlider.value;
      mixer.SetFloat("master", Mathf.Log10(vol)*20f);
    }
    public void SetEffectsVolume()
    {
      float vol = effectsSlider.value;
      mixer.SetFloat("effects", Mathf.Log10(vol)*20f);
    }
    public void SetQuality(int quality)
    {
      QualitySettings.SetQualityLevel(quality);
    }

    /// <summary>
    /// resIndex comes from the dropdown and indexes the resolutions array filled in Start. The
    /// current fullscreen mode is kept.
    /// </summary>
    public void SetRes(int resIndex){
      Resolution res = resolutions[resIndex];
      Screen.SetResolution(res.width, res.height, Screen.fullScreen);
    }
    /// <summary>
    /// pauseDisabled stays true across scene loads until Restart or Revive clears it.
    /// </summary>
    public void ActivateDeathscreen(){
      pauseDisabled = true;
      deathScreen.SetActive(true);
      Overlay.SetActive(false);
    }

    public void OpenPauseMenu()
    {
      pauseMenuUI.SetActive(true);
      EventSystem.current.SetSelectedGameObject(null);
      EventSystem.current.SetSelectedGameObject(mainButtonPause);
    }
    public void OpenSettingsMenu()
    {
      settingsMenu.SetActive(true);
      EventSystem.current.SetSelectedGameObject(null);
      EventSystem.current.SetSelectedGameObject(mainButtonSettings);
    }
    public void OpenSoundsMenu()
    {
      soundsMenu.SetActive(true);
      EventSystem.current.SetSelectedGameObject(null);
      EventSystem.current.SetSelectedGameObject(mainButtonSounds);
    }
    public void SetMusicVolume()
    {
      float vol = musicSlider.value;
      mixer.SetFloat("music", Mathf.Log10(vol)*20f);
    }
    public void SoundsButton()
    {
      pauseMenuUI.SetActive(false);
      OpenSoundsMenu();
    }
    public void SoundsBackButton()
    {
      soundsMenu.SetActive(false);
      OpenPauseMenu();
    }
    /// <summary>
    /// Saves both the mode flags and the weapon indices, so the next start restores them.
    /// </summary>
    public void ApplicationQuit()
    {
      globalScore.Save();
      weaponHolder.Save();
      Application.Quit();
    }
    /// <summary>
    /// Saving here lets GlobalScore and WeaponHolderScript in the Hub-World scene reload the flags
    /// and weapon indices in their Start. timeScale is reset because Die set it to 0.
    /// </summary>
    public void Revive()                //  die Methode zum wiederbeleben
    {
      globalScore.playerhealth = 100;       // wir setzen die leben überall auf 100
      globalScore.Save();
      weaponHolder.Save();
      Player.GetComponent<Movement>().enabled=true;  // und aktivieren nochmal die movement methode
      Time.timeScale = 1f;
      pauseDisabled = false;
      SceneManager.LoadScene("Hub-World");
    }
}
