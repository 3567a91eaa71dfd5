/*
 * Picks the conversation a character offers by treating each listed item the player holds as one
 * bit of an index into the conversation list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Characters
{
    public class MultipleItemNeedCharacter : Character
    {
        public List<Item> items; 
        public List<Conversation> conversations;
        private Inventory _player;


        public void Start()
        {
            base.Start();

            _player = GameObject.FindWithTag("Player").GetComponent<Inventory>();
        }

        protected override Conversation DecideConversation()
        {
            var convIndex = 0;

            for (var i = 0; i < items.Count; i++)
            {
                // Item i adds 2^i when held, so holding only the first and third of three items
                // gives index 1 + 4 = 5.
                convIndex += System.Convert.ToInt32(
                    Mathf.Pow(2, i) * 
                    System.Convert.ToInt32(
                        _player.Contains(items[i])));
            }
            // The index can reach 2^items.Count - 1, so conversations needs one entry per
            // combination.
            return conversations[convIndex];
        }
    }
}
