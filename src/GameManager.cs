/*
 * Menu and pause controls for the Game and Menu scenes. Continue loads Game and only flags a load,
 * which SaveSystem.Update, driven from this Update, performs once a Player exists; Pause saves
 * before leaving.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;


public class GameManager : MonoBehaviour
{
    public void Continue()
    {
        SceneManager.LoadScene("Game");
        SaveSystem.ScheduleLoad();
    }

    public void Quit()
    {
        Application.Quit();
    }

    public void Pause()
    {
        SaveSystem.Save();
        SceneManager.LoadScene("Menu");
    }

    public void ResetGame()
    {
        // With the save deleted, the scheduled load finds no file, so SaveSystem.Load saves the
        // fresh scene's state first and reads that back.
        string path = Application.persistentDataPath + "/save.bin";
        if (File.Exists(path))
        {
            File.Delete(path);
        }
        Continue();
    }
    
    void Update()
    {
        SaveSystem.Update();
        
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (SceneManager.GetActiveScene().name == "Game")
            {
                Pause();
            }
        }
    }

    public void En()
    {
        SceneManager.LoadScene("Menu_en");
    }
}
