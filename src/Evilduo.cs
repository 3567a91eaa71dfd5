/*
 * When its conversation ends, sends the player to the origin and gives the hidden item "hotovo".
 */
using UnityEngine;

public class Evilduo : BasicCharacter
{
    public override void OnConversationEnd()
    {
        GameObject.FindWithTag("Player").transform.position = Vector3.zero;
        GameObject.FindWithTag("Player").GetComponent<Inventory>().Add(new Item("hotovo",null,false,true));
    }
}
