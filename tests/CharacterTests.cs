/*
 * Each test touches a character in the freshly loaded Game scene and checks which dialogue text
 * opens, so the chosen text tracks what the player holds and what is still in the scene. Ending a
 * conversation can remove the character, remove another object or change the inventory.
 */
using NUnit.Framework;
using TMPro;

/// <summary>
/// Who says what: each character picks its dialogue from the player's inventory or the scene.
/// </summary>
public class CharacterTests : InGame
{
    /// <summary>
    /// The window is closed again with OnTriggerExit2D and one frame. Without that, a later touch
    /// in the same test would open no new window and would read stale text.
    /// </summary>
    static string Opened(string name)
    {
        Scenes.Touch(name);
        var text = Scenes.Window.transform.Find("Text").GetComponent<TMP_Text>().text;
        Scenes.Touch(name, "OnTriggerExit2D");
        Frame();
        return text;
    }

    static void Give(string name) => Inventory.Add(Scenes.Template(name));

    [Test]
    public void PlainCharactersAlwaysOfferTheirDialogueAndSomeLeaveAtItsEnd()
    {
        // This character keeps its opening text after its dialogue ends, unlike the two below.
        Assert.That(Opened("Ryba"), Is.EqualTo("Co potrebujes?"));
        Talk("Ryba", "Zbohom");
        Assert.That(Opened("Ryba"), Is.EqualTo("Co potrebujes?"));

        Talk("Starec", "Dakujem");
        Talk("Minca", "Zobrat");
        Assert.That(Get("Starec") == null && Get("Minca") == null);
        // The conversation with Minca leaves the player exactly one coin, and both characters are
        // gone once their dialogue ends.
        Assert.That(Inventory.money, Is.EqualTo(1));
    }

    [Test]
    public void ItemNeedersPickByWhetherTheItemIsHeld()
    {
        Assert.That(Opened("Strazca"), Is.EqualTo("Bez kluca neprejdes."));
        Assert.That(Opened("Myslienka"), Is.EqualTo("Keby som mal elixir..."));

        Give("Kluc");
        Give("Elixir skakania");
        Assert.That(Opened("Strazca"), Is.EqualTo("Mas kluc, prejdi."));
        Talk("Myslienka", "Nech sa paci");
        Assert.That(Get("Myslienka") == null, "ItemNeedThought leaves at the end");
    }

    [Test]
    public void MultipleItemNeedCharacterPicksByTheBitmaskOfHeldItems()
    {
        // Each held item sets its own bit: no items, only the key, then key and coin each give
        // their own text.
        Assert.That(Opened("Krab"), Is.EqualTo("Nemas nic."));
        Give("Kluc");
        Assert.That(Opened("Krab"), Is.EqualTo("Mas kluc."));
        Give("Coin");
        Assert.That(Opened("Krab"), Is.EqualTo("Mas mincu aj kluc."));
    }

    [Test]
    public void OtherDestroyCharacterPicksByTheOtherAndDestroysItAtTheEnd()
    {
        Assert.That(Opened("Bager"), Is.EqualTo("Ta skala mi prekaza."));
        Talk("Bager", "Odvalim ju");

        Assert.That(Get("Skala") == null);
        Assert.That(Opened("Bager"), Is.EqualTo("Cesta je volna."));
    }

    [Test]
    public void WitchPicksByCoinsAndTakesThreeForTheJetpack()
    {
        Assert.That(Opened("Carodejnica"), Is.EqualTo("Prines mi tri mince."));
        Give("Coin");
        Assert.That(Opened("Carodejnica"), Is.EqualTo("Este dve mince."));
        Give("Coin");
        Give("Coin");

        // With three coins held, the trade leaves money at 0 and the jetpack as the only visible
        // item.
        Talk("Carodejnica", "Beriem");

        Assert.That(Inventory.money, Is.EqualTo(0));
        Assert.That(Inventory.items.ConvertAll(i => i.Name), Is.EqualTo(new[] { "Jetpack" }));
    }
}
