/*
 * Drives the scene changes through the manager component on the object tagged GameController, then
 * checks the active scene name and the save file under persistentDataPath. Escape presses the
 * Escape key and runs Frame, and pausing that way inside a game scene goes back to its menu and
 * writes the save that Continue later restores. The first test expects no save before its own
 * pause, so it only passes when the file is absent at its start.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using NUnit.Framework;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The menus in both languages, pausing, and the save that Continue loads.
/// </summary>
public class SaveTests : InGame
{
    static string SavePath => Path.Combine(Application.persistentDataPath, "save.bin");

    static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>
    /// The tagged object is looked up again on every call, so after a scene load this returns the
    /// new scene's component.
    /// </summary>
    static T Manager<T>() => GameObject.FindWithTag("GameController").GetComponent<T>();

    static void Escape()
    {
        Input.PressKey(KeyCode.Escape);
        Frame();
    }

    [Test]
    public void MenusSwitchLanguageQuitAndPlayEachInItsOwnGame()
    {
        SceneManager.LoadScene("Menu");
        Frame();
        Escape();
        // One tuple comparison checks both values: in the menu, Escape neither changes the scene
        // nor writes a save.
        Assert.That((Scene, File.Exists(SavePath)), Is.EqualTo(("Menu", false)), "Escape pauses only in the game");

        Manager<GameManager>().En();
        Assert.That(Scene, Is.EqualTo("Menu_en"));
        var quit = false;
        // A named local function gives the same delegate to add and remove, and it is unsubscribed
        // before asserting so it cannot fire in later tests.
        void Quitting() => quit = true;
        Application.quitting += Quitting;
        Manager<GameManagerEn>().Quit();
        Application.quitting -= Quitting;
        Assert.That(quit);

        Manager<GameManagerEn>().Continue();
        Frame();
        Assert.That((Scene, Manager<GameManagerEn>() != null), Is.EqualTo(("Game_en", true)));
        Escape();
        // Pausing Game_en goes back to Menu_en, not Menu, and this is where the save first
        // appears.
        Assert.That((Scene, File.Exists(SavePath)), Is.EqualTo(("Menu_en", true)));

        Manager<GameManagerEn>().Sk();
        Assert.That(Scene, Is.EqualTo("Menu"));
    }

    [Test]
    public void PauseSavesAndContinueRestoresTheGameWithAllItsMarkers()
    {
        Player.transform.position = new Vector3(7, 3);
        Player.GetComponent<Movement>().energy = 40;
        // Of these six templates, the first three are expected back in items and the last three in
        // hiddenItems, and the two Coins account for money being 2.
        foreach (var name in new[] { "Coin", "Cerveny gem", "Coin", "summoned", "hotovo", "mal_kluc" })
            Inventory.Add(Scenes.Template(name));
        Post.intensity = new Color(1, 0, 1);
        Escape();
        Assert.That(Scene, Is.EqualTo("Menu"));

        Manager<GameManager>().Continue();
        Frame(2);

        Assert.That(Scene, Is.EqualTo("Game"));
        Assert.That(Player.transform.position, Is.EqualTo(new Vector3(7, 3)));
        // Energy only has to come back within 0.5 of 40, not exactly.
        Assert.That(Player.GetComponent<Movement>().energy, Is.EqualTo(40).Within(0.5));
        Assert.That(Inventory.items.Select(i => i.Name), Is.EqualTo(new[] { "Coin", "Cerveny gem", "Coin" }));
        Assert.That(Inventory.money, Is.EqualTo(2));
        Assert.That(Inventory.hiddenItems.Select(i => i.Name), Is.EqualTo(new[] { "summoned", "hotovo", "mal_kluc" }));
        // Intensity is read back from the material of the last blit under _intensity, not from
        // Post.
        Assert.That(Graphics.lastBlitMaterial.GetColor("_intensity"), Is.EqualTo(new Color(1, 0, 1)));
    }

    [Test]
    public void ResetGameDeletesTheSaveAndStartsFresh()
    {
        Player.transform.position = new Vector3(7, 3);
        Inventory.Add(Scenes.Template("Kluc"));
        Escape();

        // The reset runs from the menu after Escape has already written a save holding the moved
        // player and the Kluc.
        Manager<GameManager>().ResetGame();
        Frame();

        Assert.That(Player.transform.position, Is.EqualTo(Vector3.zero));
        Assert.That(Inventory.items, Is.Empty);
    }

    [Test]
    public void LoadWritesAMissingOrEmptySaveFirstAndRefusesAnotherType()
    {
        // Load has to leave a non-empty file behind, and after an empty file it rewrites one and
        // leaves the player at the origin.
        SaveSystem.Load();
        Assert.That(new FileInfo(SavePath).Length, Is.GreaterThan(0));
        File.WriteAllBytes(SavePath, new byte[0]);
        SaveSystem.Load();
        Assert.That(new FileInfo(SavePath).Length, Is.GreaterThan(0));
        Assert.That(Player.transform.position, Is.EqualTo(Vector3.zero));

        // A valid BinaryFormatter stream that holds a List<string> instead of save data must make
        // Load throw.
        using (var stream = File.Create(SavePath))
            new BinaryFormatter().Serialize(stream, new List<string> { "Kluc" });
        Assert.Throws<SerializationException>(SaveSystem.Load);
    }
}
