/*
 * Each test opens a dialogue with Talk on a named object and answer, then checks what follows:
 * where the player is, which marker templates the Inventory holds, and which objects are gone.
 * Some tests give the player a marker first, such as zmenseny, Kluc or narazila, and then check
 * what happens in that state.
 */
using System.Linq;
using NUnit.Framework;
using UnityEngine;

/// <summary>
/// Story events set off at the end of a dialogue.
/// </summary>
public class StoryTests : InGame
{
    static bool Holds(string name) => Inventory.Contains(Scenes.Template(name));

    [Test]
    public void BrotherTeleportsThePlayerAndLeaves()
    {
        Talk("Brat", "Pod domov");

        Assert.That(Player.transform.position, Is.EqualTo(new Vector3(75, 32)));
        Assert.That(Holds("teleportacia_uspesna"));
        // Unity's overloaded equality makes an object that has been destroyed compare equal to
        // null.
        Assert.That(Get("Brat") == null);
    }

    [Test]
    public void EvilduoSendsThePlayerToTheOrigin()
    {
        Player.transform.position = new Vector3(30, 2);
        Talk("Zlodeji", "Nie!");

        Assert.That(Player.transform.position, Is.EqualTo(Vector3.zero));
        Assert.That(Holds("hotovo"));
    }

    [Test]
    public void OctopusIsPushedRightAndBreaksABreakable()
    {
        Inventory.Add(Scenes.Template("zmenseny"));
        Talk("Chobotnica", "Tlac");
        Assert.That(Get("Chobotnica").GetComponent<Rigidbody2D>().velocity.x, Is.GreaterThan(0));

        // SendMessage calls the trigger handler directly with the wall's collider and skips
        // physics, and the Frame after it lets the Destroy calls take effect.
        Get("Chobotnica").SendMessage("OnTriggerEnter2D", Get("Stena").GetComponent<Collider2D>());
        Frame();

        Assert.That(Get("Chobotnica") == null && Get("Stena") == null);
        Assert.That(Holds("narazila"));
    }

    [Test]
    public void PlantGrowsTwentyBigPlantsOnceWatered()
    {
        Talk("Rastlina", "Polej");

        var plants = Object.FindObjectsOfType<SpriteRenderer>().Where(r => r.name == "Velka rastlina").ToList();
        Assert.That(plants.Count, Is.EqualTo(20));
        Assert.That(plants[19].transform.position, Is.EqualTo(new Vector3(43, 38)));
        Assert.That(Get("Rastlina") == null);
    }

    [Test]
    public void OpeningAllLocksTurnsGreenOnAndSummonsTheBrotherOnce()
    {
        Inventory.Add(Scenes.Template("Kluc"));
        Talk("Zamok 1", "Ano");
        Assert.That(Get("Zamok 1").GetComponent<SpriteRenderer>().sprite.name, Is.EqualTo("odomknuty zamok"));
        // A single open lock is not enough, so nothing is summoned yet.
        Assert.That(Holds("summoned"), Is.False);

        Talk("Zamok 2", "Ano");
        Frame(3);

        Assert.That(Post.intensity.g, Is.EqualTo(1));
        Assert.That(Holds("summoned"));
        // Two brothers exist, the one already in the scene and one summoned, so any second summon
        // would show up here as a count of three.
        Assert.That(Object.FindObjectsOfType<Brother>().Length, Is.EqualTo(2), "the scene's brother and one summoned");
    }

    [Test]
    public void WheelTurnsBlueOnMovesThePlayerAndSpawnsTheArtefact()
    {
        Inventory.Add(Scenes.Template("narazila"));
        Talk("Koleso", "Ano");

        Assert.That(Post.intensity.b, Is.EqualTo(1));
        Assert.That(Player.transform.position, Is.EqualTo(new Vector3(79, 8)));
        // Single fails unless exactly one renderer is named Artefakt.
        Assert.That(Object.FindObjectsOfType<SpriteRenderer>().Single(r => r.name == "Artefakt").transform.position, Is.EqualTo(new Vector3(68, 14)));
    }
}
