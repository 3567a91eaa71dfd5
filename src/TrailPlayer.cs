using UnityEngine;

public class TrailPlayer : MonoBehaviour
{
    public float Length = 1;

    private Rigidbody2D rb;
    private TrailRenderer tr;
    // Start is called before the first frame update
    void Start()
    {
        rb = transform.parent.gameObject.GetComponent<Rigidbody2D>();
        tr = GetComponent<TrailRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        // Trail time is length divided by speed, so the trail keeps a fixed length; speed 2 and
        // length 1 give 0.5 seconds.
        tr.time = Mathf.Abs(Length/rb.velocity.magnitude);
    }
}
