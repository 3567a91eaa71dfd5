/*
 * Serializable item data plus the effects of usable items. Use picks an effect by exact Name and
 * applies it to the player's Movement, scale and shader size, or to the camera. Timed effects get
 * a duration in Movement.ElixirDurations, and the item is then removed from the inventory. Cancel
 * reverses the elixir effects by name. A name that matches no case has no effect but is still
 * removed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[System.Serializable]
public class Item
{
    public Item(string name, Sprite image,bool usable,bool hidden)
    {
        Name = name;
        Image = image;
        this.usable = usable;
        this.hidden = hidden;
    }

    /// <summary>
    /// Looks the name up in the ItemManager on the object tagged GameController.
    /// </summary>
    public static Item FindItem(string name)
    {
        return GameObject.FindWithTag("GameController").GetComponent<ItemManager>().FindItem(name);
    }
    
    public void Use()
    {
        if (!usable)
            throw new System.Exception("Cannot use a non usable item");
        
        switch (Name)
        {
            case "Elixir skakania":
                var player = GameObject.FindWithTag("Player").GetComponent<Movement>();
                // Boosts only when this instance has no timer yet, or its timer is below zero.
                // Using it again mid-effect just resets the timer to 10 instead of stacking
                // another 1.7x.
                if (!player.ElixirDurations.Keys.Contains(this) || player.ElixirDurations[this]<0)
                    player.leapStrength *= 1.7f;
                player.ElixirDurations[this] = 10f;
                break;
            case "Elixir zmensenia":
                // Halves the scale, sets _Size to 1 and adds the hidden "zmenseny" item, which
                // Cancel removes.
                GameObject.FindWithTag("Player").transform.localScale = new Vector3(0.5f,0.5f,0.5f);
                GameObject.FindWithTag("Player").GetComponent<PlayerRenderer>().material.SetFloat("_Size",1f);
                GameObject.FindWithTag("Player").GetComponent<Inventory>().Add(new Item("zmenseny",null,false,true));
                GameObject.FindWithTag("Player").GetComponent<Movement>().ElixirDurations[this] = 30f;
                break;
            case "Jetpack":
                // Sets fixed values and records no duration.
                GameObject.FindWithTag("Player").GetComponent<Movement>().leapStrength = 1500f;
                GameObject.FindWithTag("Player").GetComponent<Movement>().recoveryRate = 20f;
                break;
            case "Elixir zvacsenia":
                GameObject.FindWithTag("Player").transform.localScale = new Vector3(0.2f,2,2);
                GameObject.FindWithTag("Player").GetComponent<PlayerRenderer>().material.SetFloat("_Size",4f);
                GameObject.FindWithTag("Player").GetComponent<Movement>().ElixirDurations[this] = 30f;
                break;
            case "Elixir sirokeho videnia":
                GameObject.FindWithTag("MainCamera").GetComponent<Camera>().orthographicSize = 10f;
                GameObject.FindWithTag("Player").GetComponent<Movement>().ElixirDurations[this] = 60f;
                break;
        }
        
        // Every matched or unmatched name ends here, removing one item by name.
        GameObject.FindWithTag("Player").GetComponent<Inventory>().Remove(this);
    }

    public void Cancel()
    {
        if (!usable)
            throw new System.Exception("Cannot use a non usable item effect");
        
        switch (Name)
        {
            case "Elixir skakania":
                // Divides by the same 1.7 that Use multiplied by, restoring the earlier strength
                // up to float rounding.
                GameObject.FindWithTag("Player").GetComponent<Movement>().leapStrength /= 1.7f;
                break;
            case "Elixir zmensenia":
                GameObject.FindWithTag("Player").GetComponent<Inventory>().Remove(new Item("zmenseny",null,false,true));
                // Both size elixirs reset to scale 1 and _Size 2, between the 1 and 4 that their
                // Use sets.
                GameObject.FindWithTag("Player").transform.localScale = Vector3.one;
                GameObject.FindWithTag("Player").GetComponent<PlayerRenderer>().material.SetFloat("_Size",2f);
                break;
            case "Elixir zvacsenia":
                GameObject.FindWithTag("Player").transform.localScale = Vector3.one;
                GameObject.FindWithTag("Player").GetComponent<PlayerRenderer>().material.SetFloat("_Size",2f);
                break;
            case "Elixir sirokeho videnia":
                GameObject.FindWithTag("MainCamera").GetComponent<Camera>().orthographicSize = 5f; 
                break;
        }
    }
    
    public string Name;
    public Sprite Image;
    public bool usable;
    public bool hidden;
}
