/*
 * These tests cover the inventory: visible items up to a capacity of three, an unlimited list of
 * hidden markers, and coins counted as money. Each visible item gets a slot and an icon on the
 * canvas. Hovering an icon adds Discard, plus Use for usable items, and those buttons go one frame
 * after the pointer leaves. Using an elixir changes the player, the material or the camera, and
 * its timer later undoes the change. Holding or losing the key shows, hides or removes objects in
 * the world.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NUnit.Framework;
using UnityEngine;

/// <summary>
/// The inventory with its slots and icons, item use, and the world's reactions to held items.
/// </summary>
public class ItemTests : InGame
{
    static void Give(string name) => Inventory.Add(Scenes.Template(name));

    static bool Holds(string name) => Inventory.Contains(Scenes.Template(name));

    /// <summary>
    /// This collects the canvas's direct children that carry a component of type T, in child order.
    /// </summary>
    static List<T> OnCanvas<T>() => Get("Canvas").transform.Cast<Transform>().Select(t => t.GetComponent<T>()).Where(c => c != null).ToList();

    [Test]
    public void SlotsAndIconsStandOnTheCanvasAndHoveringAnIconOffersItsButtons()
    {
        Give("Kluc");
        Give("Elixir skakania");
        Frame();
        var slots = OnCanvas<ClickableItemObject>();
        // There is one slot per capacity place, 90 apart starting at 45, even though only two
        // items are held.
        Assert.That(slots.Select(s => s.transform.position.x), Is.EqualTo(new[] { 45f, 135f, 225f }));
        // Console output is captured only around the slot hover, so the log holds just the two
        // lines that entering and leaving print.
        var (log, console) = (new StringWriter(), Console.Out);
        Console.SetOut(log);
        Scenes.Hover(slots[0].gameObject, true);
        Scenes.Hover(slots[0].gameObject, false);
        Console.SetOut(console);
        Assert.That(log.ToString(), Is.EqualTo("ENTERRR\nEXIT\n"));
        var icons = OnCanvas<ItemObject>();
        Assert.That(icons.Select(i => (i.item.Name, i.transform.position.x)), Is.EqualTo(new[] { ("Kluc", 45f), ("Elixir skakania", 135f) }));

        Scenes.Hover(icons[0].gameObject, true);
        Assert.That(icons[0].transform.Cast<Transform>().Select(t => t.name), Is.EqualTo(new[] { "Discard" }));
        Scenes.Hover(icons[0].gameObject, false);
        Scenes.Hover(icons[1].gameObject, true);
        Frame();
        Assert.That(icons[0].transform.childCount, Is.EqualTo(0));
        // After one frame, the unhovered icon has lost its buttons. The usable elixir gets Use
        // after Discard, while the key gets only Discard.
        Assert.That(icons[1].transform.Cast<Transform>().Select(t => t.name), Is.EqualTo(new[] { "Discard", "Use" }));

        icons[1].transform.Find("Use").GetComponent<UseButton>().Use();
        Assert.That(Player.GetComponent<Movement>().leapStrength, Is.EqualTo(1700).Within(0.01));
        Frame();
        var key = OnCanvas<ItemObject>().Single();
        Scenes.Hover(key.gameObject, true);
        key.transform.Find("Discard").GetComponent<DestroyButton>().Destroy();
        Frame();
        Assert.That(Inventory.items, Is.Empty);
        Assert.That(OnCanvas<ItemObject>(), Is.Empty);
    }

    [Test]
    public void DiscardingTheRedGemTurnsRedOnAndSendsThePlayerOn()
    {
        Give("Cerveny gem");
        Frame();
        var icon = OnCanvas<ItemObject>().Single();
        Scenes.Hover(icon.gameObject, true);
        icon.transform.Find("Discard").GetComponent<DestroyButton>().Destroy();
        Frame();

        Assert.That(Post.intensity.r, Is.EqualTo(1));
        // Discarding the gem is enough to set the red intensity, move the player, remove Brat and
        // leave exactly one Portal.
        Assert.That(Player.transform.position, Is.EqualTo(new Vector3(13, -19)));
        Assert.That(Get("Brat") == null);
        Assert.That(UnityEngine.Object.FindObjectsOfType<SpriteRenderer>().Count(r => r.name == "Portal"), Is.EqualTo(1));
        Assert.That(Holds("Cerveny gem"), Is.False);
    }

    [Test]
    public void VisibleItemsStopAtCapacityWhileHiddenMarkersDoNot()
    {
        foreach (var name in new[] { "Kluc", "Coin", "Jetpack", "Cerveny gem", "hotovo", "summoned", "mal_kluc", "narazila" })
            Give(name);

        // Only the first three visible items are kept, so the gem is refused. Lowercase hidden
        // markers are all kept, four of them here.
        Assert.That(Inventory.items.Select(i => i.Name), Is.EqualTo(new[] { "Kluc", "Coin", "Jetpack" }));
        Assert.That(Inventory.hiddenItems.Count, Is.EqualTo(4));
        Assert.That(Holds("summoned") && !Holds("Cerveny gem"));
    }

    [Test]
    public void CoinsCountAsMoneyAndCoinNRemovesNCoins()
    {
        Give("Coin");
        Give("Kluc");
        Give("Coin");
        Assert.That(Inventory.money, Is.EqualTo(2));

        // Coin2 takes out two coins at once, leaving only the key between them.
        Inventory.Remove(Scenes.Template("Coin2"));

        Assert.That(Inventory.money, Is.EqualTo(0));
        Assert.That(Inventory.items.Select(i => i.Name), Is.EqualTo(new[] { "Kluc" }));
    }

    [Test]
    public void ElixirsTakeEffectAndTheirTimersUndoThemOnce()
    {
        var movement = Player.GetComponent<Movement>();
        var material = Player.GetComponent<PlayerRenderer>().material;
        var camera = Get("Main Camera").GetComponent<Camera>();
        // Each use consumes the item, so Holds is false right after Use.
        void Use(string name)
        {
            Give(name);
            Item.FindItem(name).Use();
            Assert.That(Holds(name), Is.False);
        }

        Use("Elixir skakania");
        Use("Elixir zmensenia");
        Use("Elixir sirokeho videnia");
        Assert.That(movement.leapStrength, Is.EqualTo(1700).Within(0.01));
        Assert.That((Player.transform.localScale, material.GetFloat("_Size"), Holds("zmenseny")), Is.EqualTo((new Vector3(0.5f, 0.5f, 0.5f), 1f, true)));
        Assert.That(camera.orthographicSize, Is.EqualTo(10));

        // At 0.02 s per frame, 510 frames are 10.2 s. By then the jump elixir has worn off, while
        // the shrink effect is still on until the further 1000 frames.
        Frame(510);
        Assert.That(movement.leapStrength, Is.EqualTo(1000).Within(0.01));
        Frame(1000);
        Assert.That((Player.transform.localScale, material.GetFloat("_Size"), Holds("zmenseny")), Is.EqualTo((Vector3.one, 2f, false)));

        Use("Elixir zvacsenia");
        // The growth elixir scales x to 0.2 but y and z to 2, and doubles _Size from 2 to 4.
        Assert.That((Player.transform.localScale, material.GetFloat("_Size")), Is.EqualTo((new Vector3(0.2f, 2, 2), 4f)));
        Frame(1510);
        Assert.That((Player.transform.localScale, material.GetFloat("_Size"), camera.orthographicSize), Is.EqualTo((Vector3.one, 2f, 5f)));
        Assert.That(movement.leapStrength, Is.EqualTo(1000).Within(0.01));

        Use("Jetpack");
        Frame(100);
        Assert.That((movement.leapStrength, movement.recoveryRate), Is.EqualTo((1500f, 20f)));
    }

    [Test]
    public void UsingANonUsableItemThrows()
    {
        Give("Kluc");
        Assert.Throws<Exception>(() => Item.FindItem("Kluc").Use());
        Assert.That(Holds("Kluc"));
    }

    [Test]
    public void TheWorldShowsHidesAndUnlocksAsTheKeyComesAndGoes()
    {
        var lights = Get("Svetielka").transform.Cast<Transform>().Select(t => t.gameObject).ToList();
        Assert.That(lights.Any(l => l.activeSelf), Is.False);

        Give("Kluc");
        // Two frames pass before checking, after which the lights are on, the grate is hidden, the
        // locked corals are gone and one mal_kluc marker exists.
        Frame(2);
        Assert.That(lights.All(l => l.activeSelf));
        Assert.That(Get("Mriezka").activeSelf, Is.False);
        Assert.That(Get("Zamknute koraly") == null);
        Assert.That(Inventory.hiddenItems.Count(i => i.Name == "mal_kluc"), Is.EqualTo(1));

        Inventory.Remove(Scenes.Template("Kluc"));
        Frame();
        // Losing the key turns the lights off again, but the grate stays hidden.
        Assert.That(lights.Any(l => l.activeSelf), Is.False);
        Assert.That(Get("Mriezka").activeSelf, Is.False);
    }
}
