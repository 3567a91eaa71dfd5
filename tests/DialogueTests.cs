/*
 * These tests cover the dialogue window shown on the canvas: its name, text, portrait and option
 * buttons. Buttons run left to right and wrap to a new row at the right edge. Picking an option
 * runs its outcome: the requirement is taken, the gift is given and the window closes. A second
 * window never opens while one is already shown.
 */
using System;
using System.Linq;
using NUnit.Framework;
using TMPro;
using UnityEngine;

public class DialogueTests : InGame
{
    /// <summary>
    /// This reads the text of a named child of the open window, such as Name or Text.
    /// </summary>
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
        Assert.That(Scenes.Window == null);
        // Picking an option and then running a frame closes the window and also removes the
        // speaker.
        Assert.That(Get("Rybar") == null, "OnConversationEnd ran: the ItemCharacter left");
    }

    [Test]
    public void OptionsRunLeftToRightAndWrapToARowBelowAtTheRightEdge()
    {
        Scenes.Touch("Ryba");
        // Each button's position is its centre, so its left edge is x minus half its width.
        var boxes = Scenes.Buttons().Select(b => (b.transform.position, ((RectTransform)b.transform).sizeDelta)).ToList();
        float Left(int i) => boxes[i].position.x - boxes[i].sizeDelta.x / 2;

        Assert.That(boxes[1].position.y, Is.EqualTo(boxes[0].position.y));
        Assert.That(Left(1), Is.EqualTo(Left(0) + boxes[0].sizeDelta.x));
        Assert.That(boxes[2].position.y, Is.LessThan(boxes[0].position.y));
        Assert.That(Left(2), Is.EqualTo(Left(0)));
        Assert.That(boxes[3].position.y, Is.EqualTo(boxes[2].position.y));
        // The stub text mesh is 10 per glyph and 20 per line, and a button adds 10 on each axis,
        // so the 14-character label gives 150 by 30.
        Assert.That(boxes[0].sizeDelta, Is.EqualTo(new Vector2("Klucik, prosim".Length * 10 + 10, 30)));
    }

    [Test]
    public void TheRequirementIsTakenBeforeTheGiftIsGiven()
    {
        foreach (var name in new[] { "Elixir skakania", "Kluc", "Coin" })
            Inventory.Add(Scenes.Template(name));

        // The inventory holds three visible items, so the new elixir fits only because the
        // required elixir leaves first. The gift is then added at the end of the list.
        Talk("Myslienka", "Nech sa paci");

        Assert.That(Inventory.items.Select(i => i.Name), Is.EqualTo(new[] { "Kluc", "Coin", "Elixir zvacsenia" }));
    }

    [Test]
    public void LeavingClosesTheWindowAndNoSecondOneOpensWhileItIsShown()
    {
        Scenes.Touch("Ryba");
        Scenes.Touch("Ryba");
        Assert.That(Get("Canvas").transform.Cast<Transform>().Count(t => t.GetComponent<ConversationObject>() != null), Is.EqualTo(1));

        Scenes.Touch("Ryba", "OnTriggerExit2D");
        Frame();
        Assert.That(Scenes.Window == null);

        Scenes.Touch("Ryba");
        Assert.That(Scenes.Window != null);
    }

    [Test]
    public void ChooseReturnsTheOutcomeOfTheOptionWithThatTextAndThrowsForAnother()
    {
        var conversation = Get("Rybar").GetComponent<ItemCharacter>().conversation;

        Assert.That(conversation.Choose("Ano").gift.Name, Is.EqualTo("Elixir skakania"));
        // An option text that the conversation does not offer throws instead of returning a
        // default outcome.
        Assert.Throws<Exception>(() => conversation.Choose("Mozno"));
    }
}
