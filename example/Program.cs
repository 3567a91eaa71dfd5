// The start: plays the host's part for a short session and prints what each step did.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

// Each run writes under a new, empty temporary directory, so no files from an earlier run are in
// it.
Application.persistentDataPath = Directory.CreateTempSubdirectory("underwater-save").FullName;
Application.quitting += () => Console.WriteLine("Quit: the game closes");
// This must come before the first LoadScene, because scenes are built only by the sceneLoaded
// handler it registers.
Scenes.Install();

// Advances game time by count steps of 0.02 s each, so Frames(10) is 0.2 s.
void Frames(int count)
{
    for (var i = 0; i < count; i++)
        Loop.Frame(0.02f);
}

GameObject Player() => GameObject.FindWithTag("Player");
GameManager Manager() => GameObject.FindWithTag("GameController").GetComponent<GameManager>();
string Items() => string.Join(", ", Player().GetComponent<Inventory>().items.Select(i => i.Name));

SceneManager.LoadScene("Menu");
Frames(1);
Console.WriteLine($"Menu: scene {SceneManager.GetActiveScene().name}");

Manager().Continue();
Frames(10);
var movement = Player().GetComponent<Movement>();
Console.WriteLine($"Continue: scene {SceneManager.GetActiveScene().name}, player at {Player().transform.position}, energy {movement.energy}");

// The pointer sits 400 right of and 300 above the screen centre, about 37 degrees above the x
// axis.
Input.mousePosition = new Vector3(Screen.width / 2f + 400, Screen.height / 2f + 300);
Input.PressMouseButton(0);
Frames(1);
Console.WriteLine($"Click toward the mouse: energy {movement.energy}, facing {Player().transform.rotation.eulerAngles.z:F0} degrees");
// 30 frames make 0.6 s, longer than the 0.5 s leapDuration that Scenes gives the player.
Frames(30);
Console.WriteLine($"Leap: player at {Player().transform.position}, camera at {GameObject.FindWithTag("MainCamera").transform.position}");

Scenes.Touch("Rybar");
Console.WriteLine($"Touch Rybar: \"{Scenes.Window.transform.Find("Text").GetComponent<TMPro.TMP_Text>().text}\" options: "
    + string.Join(" | ", Scenes.Buttons().Select(b => b.GetComponentInChildren<TMPro.TMP_Text>().text)));
Scenes.Pick("Ano");
// A destroyed GameObject is removed only at the end of a frame, so a frame runs before Window is
// checked.
Frames(1);
Console.WriteLine($"Pick \"Ano\": items [{Items()}], window open: {Scenes.Window != null}");

// Read before Escape, to compare with where the player stands after the next Continue.
var position = Player().transform.position;
Input.PressKey(KeyCode.Escape);
Frames(1);
Console.WriteLine($"Escape: saved at {position}, scene {SceneManager.GetActiveScene().name}");

Manager().Continue();
Frames(1);
Console.WriteLine($"Continue: scene {SceneManager.GetActiveScene().name}, player at {Player().transform.position}, items [{Items()}]");

SceneManager.LoadScene("Menu");
Manager().Quit();
