using UnityEngine;

/// <summary>
/// Shows its children only while the player holds the item, checked every frame, so they hide again
/// once it is removed.
/// </summary>
public class Appear : MonoBehaviour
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
        // Matching is by item name only.
        if (_player.Contains(item))
        {
            foreach (Transform child in transform)
                child.gameObject.SetActive(true);
        }
        else
        {
            foreach (Transform child in transform)
                child.gameObject.SetActive(false);
        }
    }
}
