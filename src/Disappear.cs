using UnityEngine;

/// <summary>
/// Deactivates itself for good once the player holds the item.
/// </summary>
public class Disappear : MonoBehaviour
{
    public Item item;
    Inventory _player;
    // Start is called before the first frame update
    void Start()
    {
        _player = GameObject.FindWithTag("Player").GetComponent<Inventory>();
    }

    // Update is called once per frame
    void Update()
    {
        if (_player.Contains(item))
            gameObject.SetActive(false);
    }
}
