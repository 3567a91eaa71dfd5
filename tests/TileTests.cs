/*
 * Copies a sea-floor tile from (1,-1) into a cell and checks its sprite name, then puts a coral
 * tile above it and checks that the same cell now shows a hlbka sprite. After that it reseeds
 * Random and refreshes the cell, and Is.SameAs demands the very same Sprite instance, so the
 * underground sprite must be kept and not picked again.
 */
using NUnit.Framework;
using UnityEngine;
using UnityEngine.Tilemaps;

public class TileTests : InGame
{
    [Test]
    public void ACellUnderATileTurnsUndergroundAndKeepsItsSprite()
    {
        var map = Get("Morske dno").GetComponent<Tilemap>();
        var sand = (SeaFloor)map.GetTile(new Vector3Int(1, -1, 0));
        var coral = (CoralTop)map.GetTile(new Vector3Int(0, 0, 0));
        var cell = new Vector3Int(8, -1, 0);

        map.SetTile(cell, sand);
        var surface = map.GetSprite(cell);
        Assert.That(surface.name, Does.StartWith("piesok"));
        map.SetTile(cell + Vector3Int.up, coral);

        var underground = map.GetSprite(cell);
        Assert.That(underground.name, Does.StartWith("hlbka"));
        Assert.That(map.GetSprite(cell + Vector3Int.up).name, Does.StartWith("koral "));
        Random.InitState(7);
        map.RefreshTile(cell);
        Assert.That(map.GetSprite(cell), Is.SameAs(underground));
    }
}
