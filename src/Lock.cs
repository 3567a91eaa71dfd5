/*
 * Once its conversation ends, marks itself unlocked and shows the unlocked sprite.
 */
using UnityEngine;

public class Lock : ObjectNeedCharacter
{
    public Sprite unlockedSprite;
    public bool unlocked;
    
    public override void OnConversationEnd()
    {
        unlocked = true;
        GetComponent<SpriteRenderer>().sprite = unlockedSprite;
    }
}
