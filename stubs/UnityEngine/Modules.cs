// Stands in for the Unity engine, which is not rebuilt: the UI, event system, TextMesh Pro,
// tilemap and scene manager parts that the game's scripts use.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem)
        {
        }
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    public class EventSystem
    {
        public static EventSystem current { get; set; } = new EventSystem();

        /// <summary>
        /// The host's own: whether the pointer is over the UI.
        /// </summary>
        public bool pointerOverUI;

        public bool IsPointerOverGameObject() => pointerOverUI;
    }
}

namespace TMPro
{
    /// <summary>
    /// The mesh is a box of a fixed glyph width and line height, so the bounds grow with the text.
    /// </summary>
    public class TMP_Text : MonoBehaviour
    {
        const float GlyphWidth = 10, LineHeight = 20;

        public string text = "";
        public Bounds textBounds { get; private set; }

        public void SetText(string text) => this.text = text ?? "";

        public void ForceMeshUpdate()
        {
            var lines = text.Split('\n');
            textBounds = new Bounds(Vector3.zero, new Vector3(lines.Max(l => l.Length) * GlyphWidth, lines.Length * LineHeight, 0));
        }
    }
}

namespace UnityEngine.Tilemaps
{
    [Flags]
    public enum TileFlags
    {
        None = 0,
        LockColor = 1,
        LockTransform = 2,
    }

    public struct TileData
    {
        public Sprite sprite;
        public Color color;
        public Matrix4x4 transform;
        public GameObject gameObject;
        public TileFlags flags;
        public Tile.ColliderType colliderType;
    }

    public abstract class TileBase : ScriptableObject
    {
        public virtual void RefreshTile(Vector3Int position, ITilemap tilemap) => tilemap.RefreshTile(position);

        public virtual void GetTileData(Vector3Int position, ITilemap tilemap, ref TileData tileData)
        {
        }
    }

    public class Tile : TileBase
    {
        public enum ColliderType
        {
            None,
            Sprite,
            Grid,
        }

        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
        public Matrix4x4 transform = Matrix4x4.identity;
        public GameObject gameObject;
        public TileFlags flags;
        public ColliderType colliderType = ColliderType.Sprite;
    }

    /// <summary>
    /// What a tile sees of the tilemap that holds it.
    /// </summary>
    public class ITilemap
    {
        readonly Tilemap _tilemap;

        internal ITilemap(Tilemap tilemap)
        {
            _tilemap = tilemap;
        }

        public TileBase GetTile(Vector3Int position) => _tilemap.GetTile(position);

        public void RefreshTile(Vector3Int position) => _tilemap.RefreshTile(position);
    }

    /// <summary>
    /// Placing a tile calls its RefreshTile; refreshing a cell asks its tile for the TileData and
    /// keeps it.
    /// </summary>
    public class Tilemap : Component
    {
        readonly Dictionary<Vector3Int, TileBase> _tiles = new Dictionary<Vector3Int, TileBase>();
        readonly Dictionary<Vector3Int, TileData> _data = new Dictionary<Vector3Int, TileData>();

        public TileBase GetTile(Vector3Int position) => _tiles.GetValueOrDefault(position);

        public void SetTile(Vector3Int position, TileBase tile)
        {
            var old = GetTile(position);
            if (tile == null)
                _tiles.Remove(position);
            else
                _tiles[position] = tile;
            (tile ?? old)?.RefreshTile(position, new ITilemap(this));
        }

        public void RefreshTile(Vector3Int position)
        {
            _data.Remove(position);
            if (!_tiles.TryGetValue(position, out var tile))
                return;
            var data = new TileData();
            tile.GetTileData(position, new ITilemap(this), ref data);
            _data[position] = data;
        }

        public Sprite GetSprite(Vector3Int position) => _data.TryGetValue(position, out var data) ? data.sprite : null;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive,
    }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    /// <summary>
    /// Loading drops the current scene's objects (prefabs stay), then raises sceneLoaded so the host
    /// builds the new scene.
    /// </summary>
    public static class SceneManager
    {
        static Scene _active;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => _active;

        public static void LoadScene(string sceneName)
        {
            foreach (var g in GameObject.all.Where(g => g.transform.parent == null && !g.isPrefab).ToList())
                g.Remove();
            _active = new Scene { name = sceneName };
            sceneLoaded?.Invoke(_active, LoadSceneMode.Single);
        }
    }
}
