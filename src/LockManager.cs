/*
 * Each frame, once every listed lock reports unlocked, spawns the brother prefab here, sets the
 * camera effect's green intensity to 1 and adds a "summoned" marker item, whose presence stops
 * further checks.
 */
using System.Collections.Generic;
using UnityEngine;

public class LockManager : MonoBehaviour
{
    public List<Lock> locks;
    public GameObject brotherPrefab;
    
    // Update is called once per frame
    void Update()
    {
        if (GameObject.FindWithTag("Player").GetComponent<Inventory>().Contains(new Item("summoned", null, false,
                true)))
        {
            return;
        }
        // An empty locks list leaves this true, so summoning happens on the first frame.
        bool allUnlocked = true;
        foreach (Lock lk in locks)
        {
            if (!lk.unlocked)
            {
                allUnlocked = false;
            }
        }

        if (allUnlocked)
        {
            GameObject.FindWithTag("MainCamera").GetComponent<PostProcessing>().intensity.g = 1;
            Instantiate(brotherPrefab, transform.position, Quaternion.identity);
            GameObject.FindWithTag("Player").GetComponent<Inventory>().Add(new Item("summoned", null, false, true));
        }
    }
}
