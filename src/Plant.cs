/*
 * When its conversation ends and the player holds hidden "rastlina_vyrastla", stacks big plants
 * upward and removes itself.
 */
using UnityEngine;

public class Plant : ObjectNeedCharacter
{
    public GameObject bigPlantPrefab;
    public override void OnConversationEnd()
    {
        Debug.Log("halo");
        if (GameObject.FindWithTag("Player").GetComponent<Inventory>().Contains(new Item("rastlina_vyrastla",null,false,true)))
        {
            // Placed 2 units apart: i = 0 to 19 gives heights +0 to +38.
            for (int i = 0; i < 20; i++)
                Instantiate(bigPlantPrefab, transform.position + 2*i*Vector3.up, Quaternion.identity);
            Destroy(gameObject);
        }
    }
}
