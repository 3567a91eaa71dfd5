using UnityEngine;

/// <summary>
/// Removes the locked tilemap once the key is held, recording a hidden marker.
/// </summary>
public class LockedTilemap : MonoBehaviour
{
    Inventory _player;
    public Item key;
    // Start is called before the first frame update
    void Start()
    {
        _player = GameObject.FindWithTag("Player").GetComponent<Inventory>();
    }

    // Update is called once per frame
    void Update()
    {
        if (_player.Contains(key))
        {
            GameObject.FindWithTag("Player").GetComponent<Inventory>().Add(new Item("mal_kluc",null,false,true));
            Destroy(gameObject);
        }
    }
}
