/*
 * Holds the Inspector list of items; FindItem returns the first one with an exactly matching name,
 * or null.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemManager : MonoBehaviour
{
    [SerializeField] public List<Item> Items;

    public Item FindItem(string name)
    {
        foreach (var item in Items)
            if (item.Name == name)
                return item;

        return null;
    }
}
