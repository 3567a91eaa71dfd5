/*
 * Always offers the one conversation assigned in the Inspector.
 */
using UnityEngine;

public class BasicCharacter : Character
{
    [SerializeField]
    Conversation conversation;

    protected override Conversation DecideConversation()
    {
        return conversation;
    }
}
