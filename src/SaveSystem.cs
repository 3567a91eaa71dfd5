/*
 * Saves and restores the player's item names, position, movement energy, inventory capacity and
 * the camera effect's color intensity in a binary file under persistentDataPath. SaveData's
 * constructor snapshots the current scene, and its Load writes that snapshot back, so both need
 * the tagged Player and MainCamera. ScheduleLoad sets a flag, and Update performs the load once a
 * Player exists.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

[System.Serializable]
public class SaveData
{
    public string[] inventory;
    public float[] position;
    public float energy;
    
    public int inventoryCapacity;

    public float[] colorIntensity;
    
    public SaveData()
    {
        // Only r, g and b are stored; Load rebuilds the color with alpha 1.
        var intensity = GameObject.FindWithTag("MainCamera").GetComponent<PostProcessing>().intensity;
        colorIntensity = new[] {intensity.r, intensity.g, intensity.b};
        GameObject player = GameObject.FindWithTag("Player");
        energy = player.GetComponent<Movement>().energy;
        inventoryCapacity = player.GetComponent<Inventory>().inventoryCapacity;
        // One entry for each visible and hidden item, since hidden markers have no limit.
        inventory = new string[player.GetComponent<Inventory>().items.Count + player.GetComponent<Inventory>().hiddenItems.Count];
        // Visible items fill the front of the array and hidden items follow, so i ends at the
        // array's length.
        int i = 0;
        foreach (Item item in player.GetComponent<Inventory>().items)
        {
            inventory[i] = item.Name;
            i += 1;
        }

        foreach (Item item in player.GetComponent<Inventory>().hiddenItems)
        {
            inventory[i] = item.Name;
            i += 1;
        }
        position = new float[3];
        Vector3 pos = player.transform.position;
        position[0] = pos.x;
        position[1] = pos.y;
        position[2] = pos.z;
    }

    public void Load()
    {
        var color = new Color(colorIntensity[0], colorIntensity[1], colorIntensity[2]);
        GameObject.FindWithTag("MainCamera").GetComponent<PostProcessing>().intensity = color;
        GameObject player = GameObject.FindWithTag("Player");
        player.transform.position = new Vector3(position[0], position[1], position[2]);
        player.GetComponent<Movement>().energy = energy;

        Inventory playerInventory = player.GetComponent<Inventory>();
        playerInventory.inventoryCapacity = inventoryCapacity;
        foreach (string itemName in inventory)
        {
            Item i = Item.FindItem(itemName);
            // Skipping unresolved or empty names lets the remaining items still load.
            if (i != null && i.Name != "")
            {
                playerInventory.Add(i);
            }
        }
    }
}

/// <summary>
/// Limits deserialization to SaveData and the two array types it holds. Any other type name in the
/// file throws a SerializationException out of Deserialize.
/// </summary>
sealed class SaveDataBinder : SerializationBinder
{
    public override System.Type BindToType(string assemblyName, string typeName)
    {
        if (typeName == typeof(SaveData).FullName)
        {
            return typeof(SaveData);
        }
        if (typeName == typeof(string[]).FullName)
        {
            return typeof(string[]);
        }
        if (typeName == typeof(float[]).FullName)
        {
            return typeof(float[]);
        }
        throw new SerializationException("Unexpected type in save file: " + typeName);
    }
}

public static class SaveSystem
{
    /// <summary>
    /// Set by ScheduleLoad and cleared after the load runs.
    /// </summary>
    private static bool _load = false;
    
    public static void Save()
    {
        BinaryFormatter formatter = new BinaryFormatter();
        SaveData data = new SaveData();
        using FileStream stream = new FileStream(Application.persistentDataPath + "/save.bin", FileMode.Create);
        formatter.Serialize(stream, data);
        stream.Close();
    }

    public static void Load()
    {
        string path = Application.persistentDataPath + "/save.bin";
        // With no file, or an empty one, the current scene state is saved first, so the load that
        // follows reads that state back.
        if (!File.Exists(path))
        {
            Save();
        }

        FileInfo theSourceFile = new FileInfo(path);
        if (theSourceFile.Length == 0)
        {
            Save();
        }
        BinaryFormatter formatter = new BinaryFormatter();
        formatter.Binder = new SaveDataBinder();
        using FileStream stream = new FileStream(path, FileMode.Open);

        // A file that deserializes to something other than SaveData yields null, and the load is
        // abandoned.
        SaveData data = formatter.Deserialize(stream) as SaveData;
        stream.Close();

        if (data == null)
        {
            return;
        }
        data.Load();
    }

    public static void ScheduleLoad()
    {
        _load = true;
    }

    public static void Update()
    {
        // Loading waits until the Player exists, since SaveData.Load looks it up by tag.
        if (_load && GameObject.FindWithTag("Player") != null)
        {
            Load();
            _load = false;
        }
    }
}
