/*
 * Uses the item held by the ItemObject on this object's parent.
 */
using UnityEngine;

public class UseButton : MonoBehaviour
{
    public void Use()
    {
        transform.parent.GetComponent<ItemObject>().item.Use();
    }
}
