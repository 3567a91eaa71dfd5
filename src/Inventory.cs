/*
 * Holds the player's items in two lists: visible ones, capped at inventoryCapacity and drawn as a
 * row of canvas slots, and hidden ones, which are uncapped and not drawn. Add and Remove pick the
 * list by the item's hidden flag. Items match by Name alone, and the name "Coin" also moves money.
 * Start replaces all the lists and sets money to zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Inventory : MonoBehaviour
{
    public GameObject slotPrefab;
    public GameObject basicItemPrefab;
    public int inventoryCapacity;

    public List<Item> items;
    public List<Item> hiddenItems;
    public int money;
    
    Transform _canvas;
    List<GameObject> slots;
    List<GameObject> itemImages;

    // Start is called before the first frame update
    void Start()
    {
        money = 0;
        _canvas=GameObject.FindWithTag("Canvas").transform;
        items = new List<Item>(inventoryCapacity);
        hiddenItems = new List<Item>();
        slots = new List<GameObject>();
        itemImages = new List<GameObject>();
        RefreshGraphics();
    }

    public void Add(Item item)
    {
        // Hidden items skip both the cap and the redraw.
        if (item.hidden)
        {
            hiddenItems.Add(item);
            return;
        }

        // When the inventory is full, the item is only logged and dropped, so money stays
        // unchanged.
        if (items.Count < inventoryCapacity)
        {
            if (item.Name == "Coin")
            ++money;
            items.Add(item);
        }
        else
        {
            Debug.Log("INVENTORY FULL");
        }

        RefreshGraphics();
    }

    public void Remove(Item item)
    {
        // A name such as "Coin5" first removes that many plain "Coin" items, one call each, and
        // then continues with the exact name.
        if (item.Name.Substring(0,Mathf.Min(4,item.Name.Length)) == "Coin" && item.Name.Length>4)
        {
            for (int i = 0;i<Convert.ToInt16(item.Name.Substring(4, item.Name.Length-4));++i)
                Remove(new Item("Coin",null,false,false));
        }
        
        if (!Contains(item))
            return;
        if (item.hidden)
        {
            foreach (var i in hiddenItems)
                if (i.Name == item.Name)
                {
                    hiddenItems.Remove(i);
                    break;
                }
            return;
        }
        
        // Only the first item with a matching name is removed, so duplicates go one per call.
        foreach (var i in items)
        {
            if (i.Name == item.Name)
            {
                if (item.Name == "Coin")
                    money--;
                items.Remove(i);
                break;
            }
        }
        RefreshGraphics();
    }

    public void RefreshGraphics()
    {
        // Slots are rebuilt only when their count differs from the capacity, as on the first call.
        if (slots.Count != inventoryCapacity)
        {
            foreach (var slot in slots)
            {
                Destroy(slot);
            }
    
            slots = new List<GameObject>();
    
            for (int i = 0; i < inventoryCapacity; i++)
            {
                // Slot i is centred at x = 45(2i+1), giving 45, 135, 225, so slots are 90 units
                // apart.
                GameObject slot = Instantiate(slotPrefab, new Vector3(45f*(2*i+1),45f,0f), Quaternion.identity,_canvas);
                slots.Add(slot);
            }
        }
        
        // Item images are rebuilt every time, each one over the slot with the same index.
        foreach (var i in itemImages)
        {
            Destroy(i);
        }
        itemImages = new List<GameObject>();

        int j = 0;
        foreach (var i in items)
        {
            GameObject obj = Instantiate(basicItemPrefab, new Vector3(45f*(2*j+1),45f,0f), Quaternion.identity,_canvas);
            obj.GetComponent<UnityEngine.UI.Image>().sprite = i != null ? i.Image : null;
            obj.GetComponent<ItemObject>().item = i;
            
            itemImages.Add(obj);
            j++;
        }
    }

    public bool Contains(Item item)
    {
        return item.hidden ? hiddenItems.Any(i => i.Name == item.Name) : items.Any(i => i.Name == item.Name);
    }
}
