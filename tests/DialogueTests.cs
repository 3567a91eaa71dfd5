using System.Linq;
using NUnit.Framework;
using TMPro;
using UnityEngine;

public class DialogueTests : InGame
{
    static string Shown(string part) => Scenes.Window.transform.Find(part).GetComponent<TMP_Text>().text;

    [Test]
    public void TouchOpensTheWindowAndAnOptionGivesItsGiftAndEnds()
    {
        Scenes.Touch("Rybar");
        Assert.That(Scenes.Window.transform.parent, Is.SameAs(Get("Canvas").transform));
        Assert.That(Shown("Name"), Is.EqualTo("Rybar"));
        Assert.That(Shown("Text"), Is.EqualTo("Chces elixir skakania?"));
        Assert.That(Scenes.Window.transform.Find("Character").GetComponent<UnityEngine.UI.Image>().sprite.name, Is.EqualTo("Rybar"));
        Assert.That(Scenes.Buttons().Select(b => b.GetComponentInChildren<TMP_Text>().text), Is.EqualTo(new[] { "Ano", "Nie" }));

        Scenes.Pick("Ano");
        Frame();

        Assert.That(Inventory.Contains(Scenes.Template("Elixir skakania")), Is.True);
        Assert.That(Scenes.Window, Is.Null);
    }
}
