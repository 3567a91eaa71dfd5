using UnityEngine;

public class CameraController : MonoBehaviour
{
    Rigidbody2D _rb;
    Transform _player;
    Camera _cam;

    public float followStrength;

    public float surfaceHeight;
    public float deepHeight;

    void Start()
    {
        _rb = GetComponent<Rigidbody2D>();
        _player = GameObject.FindWithTag("Player").transform;
        _cam = GetComponent<Camera>();
    }
    
    void Update()
    {
        var cur = transform.position;
        // Velocity proportional to the gap makes the camera ease toward a point one unit above the
        // player.
        _rb.velocity = (_player.position + Vector3.up - cur) * followStrength;

        // t is 0 at surfaceHeight and 1 at deepHeight, held there beyond them; t*(2-t) eases out,
        // so t=0.5 gives 0.75 of the way to dark blue.
        var t = Mathf.Clamp01((cur.y - surfaceHeight) / (deepHeight - surfaceHeight));
        _cam.backgroundColor = Color.Lerp(new Color(0f, 0.7f, 1f),new Color(0f,0f,0.4f),t * (2 - t));
    }
}
