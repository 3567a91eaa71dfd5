/*
 * Uses the player's money as the index into its conversations: 2 coins picks the third entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class Witch : Character
{
    public List<Conversation> conversations;
    protected override Conversation DecideConversation()
    {
        return conversations[GameObject.FindWithTag("Player").GetComponent<Inventory>().money];
    }
}
