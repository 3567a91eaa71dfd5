using System.Collections.Generic;
using UnityEngine;

public class DestroyButton : MonoBehaviour
{
    [SerializeField]
    GameObject spawnPrefab;

    /// <summary>
    /// Discards the item shown by the parent ItemObject; the named gem also triggers a scene change
    /// first.
    /// </summary>
    public void Destroy()
    {       
        var player = GameObject.FindWithTag("Player").GetComponent<Inventory>();
        if (GetComponentInParent<ItemObject>().item.Name == "Cerveny gem")
        {
            // Raises the red channel of the field; PostProcessing hands it to its material each
            // frame.
            GameObject.FindWithTag("MainCamera").GetComponent<PostProcessing>().intensity.r=1;
            player.transform.position = new Vector3(13f, -19f);
            Destroy(GameObject.FindWithTag("Brother"));
            Instantiate(spawnPrefab);
        }
        // The item is removed in every case, after any gem effects.
        player.Remove(GetComponentInParent<ItemObject>().item);
    }
}
