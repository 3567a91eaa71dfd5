/*
 * Tilemap tile that picks its sprite by position: a tile with another tile directly above it gets
 * an underground sprite, otherwise a surface sprite. Changing one tile refreshes its whole 3x3
 * neighbourhood, so the tile below can switch between the two sets.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;

public class CoralTop : Tile
{
    public List<Sprite> surfaceSprites;
    public List<Sprite> undergroundSprites;

    public override void RefreshTile(Vector3Int position, ITilemap tilemap)
    {
        for (var xd = -1; xd <= 1; xd++)
            for (var yd = -1; yd <= 1; yd++)
            {
                var neighbour = position + new Vector3Int(xd, yd, 0);
                tilemap.RefreshTile(neighbour);
            }
    }

    public override void GetTileData(Vector3Int position, ITilemap tilemap, ref TileData tileData)
    {
        tileData.sprite = GetSprite(position, tilemap);
        tileData.color = color;
        tileData.transform = transform;
        tileData.gameObject = gameObject;
        tileData.flags = flags;
        tileData.colliderType = colliderType;
    }

    private Sprite GetSprite(Vector3Int position, ITilemap tilemap)
    {
        // Seeding from the position makes the same sprite come back on every refresh; for example,
        // (2, 1) seeds 2 + 10009 = 10011.
        UnityEngine.Random.InitState(position.x + 10009 * position.y);
        if (tilemap.GetTile(position + Vector3Int.up) != null)
            return undergroundSprites[UnityEngine.Random.Range(0, undergroundSprites.Count)];
        return surfaceSprites[UnityEngine.Random.Range(0, surfaceSprites.Count)];
    }
}
