/*
 * Moves the player with mouse-aimed leaps paid for with energy. Each frame it turns toward the
 * cursor, adds a decaying leap push plus extra downward force above airHeight, and regains energy,
 * with a full refill on landing on the Floor layer. It also counts down timed elixir effects and
 * cancels them when they run out.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class Movement : MonoBehaviour
{
    // maximum energy of movement
    public float maxEnergy;

    // Energy of movement
    public float energy;

    // Energy recovery rate
    public float recoveryRate;

    // Leap energy
    public float leapEnergy;

    // Leap strength
    public float leapStrength;

    // Leap duration
    public float leapDuration;

    // Air height of jump
    public float airHeight;

    // Cache main camera of Scene
    Camera _cam;

    // Cache rigidbody of player
    Rigidbody2D _rb;

    // Acceleration of player
    Vector2 _acceleration;

    // Cache elixirs of player
    List<Item> _elixirs;

    // Elixir durations
    public Dictionary<Item, float> ElixirDurations;

    // Start is called before the first frame update
    void Start()
    {
        ElixirDurations = new Dictionary<Item, float>();
        _cam = GameObject.FindWithTag("MainCamera").GetComponent<Camera>();
        _rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        LookAtMouse();
        CheckElixirDuration();
        if (transform.position.y > airHeight)
        {
            _rb.AddForce(new Vector2(0f, -600) * Time.deltaTime);
        }

        _rb.AddForce(_acceleration * Time.deltaTime);
        if (_acceleration.magnitude != 0)
        {
            // Shrinks the push by leapStrength / leapDuration per second, keeping its direction
            // and clamping at zero, so a full-strength leap fades out after leapDuration seconds;
            // e.g. a strength of 1000 and a duration of 0.5 remove 2000 per second.
            _acceleration *= Mathf.Max(_acceleration.magnitude - leapStrength / leapDuration * Time.deltaTime, 0) /
                             _acceleration.magnitude;
        }

        energy += recoveryRate * Time.deltaTime;
        if (energy > maxEnergy)
        {
            energy = maxEnergy;
        }

        if (Input.GetMouseButtonDown(0) && !EventSystem.current.IsPointerOverGameObject() &&
            energy >= leapEnergy)
        {
            energy -= leapEnergy;
            Leap();
        }


        // Counts as landed when the body is not rising faster than 0.1, the leap push has decayed
        // below 350, and Floor lies within 0.7 units below.
        if (_rb.velocity.y <= 0.1 && _acceleration.magnitude < 350 && Grounded())
        {
            energy = maxEnergy;
        }
    }

    void Leap()
    {
        Vector2 dir = MouseDirection();
        // Strength scales with cursor distance up to 3 world units; a cursor 1.5 units away gives
        // half of leapStrength.
        _acceleration = dir.normalized *
                        (leapStrength *
                         Mathf.Min(1, dir.magnitude / 3));
        GetComponent<ParticleSystem>().Play();
    }

    void LookAtMouse()
    {
        Vector2 dir = MouseDirection();

        float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
        // Subtracting 90 degrees aims the sprite's up axis at the cursor; a cursor straight to the
        // right gives -90.
        transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, angle - 90));
    }

    void CheckElixirDuration()
    {
        // Iterating a copy of the keys lets the loop assign durations without altering the
        // collection being enumerated.
        _elixirs = new List<Item>(ElixirDurations.Keys);
        foreach (Item i in _elixirs)
        {
            // A value of -1 or below marks an effect that never expires or has already been
            // cancelled, so Cancel runs once per expiry.
            if (ElixirDurations[i] <= -1)
            {
                continue;
            }

            ElixirDurations[i] -= Time.deltaTime;
            if (ElixirDurations[i] <= 0)
            {
                ElixirDurations[i] = -2;
                i.Cancel();
            }
        }
    }

    Vector2 MouseDirection()
    {
        return _cam.ScreenToWorldPoint(Input.mousePosition) - transform.position;
    }

    bool Grounded()
    {
        RaycastHit2D hit = Physics2D.Raycast(transform.position, -Vector2.up, Mathf.Infinity, LayerMask.GetMask("Floor"));
        return hit.collider != null && hit.distance < 0.7;
    }
}
