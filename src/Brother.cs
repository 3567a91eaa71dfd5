/*
 * When its conversation ends, moves the player to (75, 32), gives the hidden item
 * "teleportacia_uspesna" and removes itself.
 */
using UnityEngine;

public class Brother : BasicCharacter {
    public override void OnConversationEnd()
    {
        GameObject.FindWithTag("Player").transform.position = new Vector3(75f, 32f);
        GameObject.FindWithTag("Player").GetComponent<Inventory>().Add(new Item("teleportacia_uspesna",null,false,true));
        Destroy(gameObject);
    }
}
