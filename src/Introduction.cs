/*
 * Offers one fixed conversation and removes itself from the scene once it ends.
 */
using UnityEngine;

public class Introduction : Character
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
