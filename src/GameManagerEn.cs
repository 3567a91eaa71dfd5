/*
 * Menu and pause controls for the Game_en and Menu_en scenes, following the same flow as
 * GameManager: Continue loads Game_en and flags a deferred load, Pause saves and returns to
 * Menu_en, and Escape pauses only inside Game_en.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManagerEn : MonoBehaviour
{
    public void Continue()
    {
        SceneManager.LoadScene("Game_en");
        SaveSystem.ScheduleLoad();
    }

    public void Quit()
    {
        Application.Quit();
    }

    public void Pause()
    {
        SaveSystem.Save();
        SceneManager.LoadScene("Menu_en");
    }

    public void ResetGame()
    {
        string path = Application.persistentDataPath + "/save.bin";
        if (File.Exists(path))
        {
            File.Delete(path);
        }
        Continue();
    }

    void Update()
    {
        // Runs every frame so that a scheduled load fires once the Player exists.
        SaveSystem.Update();
        
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (SceneManager.GetActiveScene().name == "Game_en")
            {
                Pause();
            }
        }
    }
    
    public void Sk()
    {
        SceneManager.LoadScene("Menu");
    }
}
