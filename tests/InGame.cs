using System.IO;
using NUnit.Framework;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// Each test starts in a fresh "Game" scene as example/ builds it, after its first frame, with a
/// save folder of its own.
/// </summary>
public abstract class InGame
{
    [SetUp]
    public void LoadGame()
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "underwater-tests", TestContext.CurrentContext.Test.ID);
        File.Delete(Path.Combine(Application.persistentDataPath, "save.bin"));
        EventSystem.current.pointerOverUI = false;
        Scenes.Install();
        SceneManager.LoadScene("Game");
        Frame();
    }

    protected static void Frame(int count = 1)
    {
        for (var i = 0; i < count; i++)
            Loop.Frame(0.02f);
    }

    protected static GameObject Get(string name) => Scenes.objects[name];

    protected static GameObject Player => Get("Player");

    protected static Inventory Inventory => Player.GetComponent<Inventory>();

    protected static PostProcessing Post => Get("Main Camera").GetComponent<PostProcessing>();

    /// <summary>
    /// Touches the character, picks the options in turn, a frame after each, as a player would.
    /// </summary>
    protected static void Talk(string name, params string[] picks)
    {
        Scenes.Touch(name);
        foreach (var pick in picks)
        {
            Scenes.Pick(pick);
            Frame();
        }
    }
}
