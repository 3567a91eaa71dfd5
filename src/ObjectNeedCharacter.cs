/*
 * Picks one of two conversations by whether the player holds an item with the configured item's
 * name, looking in the list its hidden flag selects.
 */
using UnityEngine;

public class ObjectNeedCharacter : Character
{
    [SerializeField]
    Conversation conversationWithoutObject;
    [SerializeField]
    protected Item item;
    [SerializeField]
    Conversation conversationWithObject;

    protected override Conversation DecideConversation()
    {
        if (GameObject.FindWithTag("Player").GetComponent<Inventory>().Contains(item))
        {
            return conversationWithObject;
        }

        return conversationWithoutObject;
    }
}
