/*
 * Offers one fixed conversation and removes its game object when that conversation ends.
 */
using UnityEngine;

public class ItemCharacter : Character
{
    public Conversation conversation;

    protected override Conversation DecideConversation()
    {
        return conversation;
    }
    
    public override void OnConversationEnd()
    {
        Destroy(gameObject);
    }
}
