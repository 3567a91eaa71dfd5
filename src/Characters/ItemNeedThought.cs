/*
 * Picks one of two conversations depending on whether the tagged Player's inventory holds the
 * configured item, then removes this character's game object once a conversation ends.
 */
using UnityEngine;

namespace Characters
{
    public class ItemNeedThought : Character
    {
        [SerializeField] private Conversation conversationWithoutObject;

        [SerializeField] private Item item;

        [SerializeField] private Conversation conversationWithObject;

        protected override Conversation DecideConversation()
        {
            // Needs an object tagged Player that carries an Inventory.
            if (!GameObject.FindWithTag("Player").GetComponent<Inventory>().Contains(item))
            {
                return conversationWithoutObject;
            }

            return conversationWithObject;
        }

        public override void OnConversationEnd()
        {
            Destroy(gameObject);
        }
    }
}
