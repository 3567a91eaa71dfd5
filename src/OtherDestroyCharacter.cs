/*
 * Uses conversationWithOther while the other object exists; ending a conversation destroys that
 * object.
 */
using UnityEngine;

public class OtherDestroyCharacter : Character
{
    public Conversation conversationWithOther;
    public Conversation conversationWithoutOther;
    public GameObject other;

    protected override Conversation DecideConversation()
    {
        // Unity's == null is also true once other has been destroyed.
        return other == null ? conversationWithoutOther : conversationWithOther;
    }

    public override void OnConversationEnd()
    {
        Destroy(other);
        other = null;
    }
}
