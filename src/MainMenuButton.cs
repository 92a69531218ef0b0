/*
 * Loads the scene named by GameToPlay when a button calls PlayGame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuButton : MonoBehaviour
{
    [SerializeField]
    private string GameToPlay;

    public void PlayGame()
    {
        SceneManager.LoadScene(GameToPlay);
    }
}
