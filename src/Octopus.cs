/*
 * Pushed right by a 1000-unit force when its conversation ends. Touching a Breakable object
 * destroys that object and itself and adds the hidden "narazila" item.
 */
using UnityEngine;

public class Octopus : ObjectNeedCharacter
{
    public override void OnConversationEnd()
    {
        GetComponent<Rigidbody2D>().AddForce(1000 * Vector2.right);
    }
    
    public void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Breakable"))
        {
            Destroy(other.gameObject);
            GameObject.FindWithTag("Player").GetComponent<Inventory>().Add(new Item("narazila", null, false, true));
            Destroy(gameObject);
        }
        else
            base.OnTriggerEnter2D(other);
    }
}
