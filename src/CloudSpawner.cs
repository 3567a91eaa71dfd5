using UnityEngine;

/// <summary>
/// Follows the player horizontally while keeping its own height.
/// </summary>
public class CloudSpawner : MonoBehaviour
{
    Transform _player;
    Transform _self;
    // Start is called before the first frame update
    void Start()
    {
        _player = GameObject.FindWithTag("Player").transform;
        _self = transform;
    }

    // Update is called once per frame
    void Update()
    {
        _self.position = new Vector3(_player.position.x, _self.position.y, 0);
    }
}
