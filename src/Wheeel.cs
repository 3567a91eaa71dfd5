/*
 * When its conversation ends, sets the post-processing blue channel to 1, moves the player to (79,
 * 8) and spawns the artefakt prefab at (68, 14).
 */
using UnityEngine;

public class Wheeel : ObjectNeedCharacter
{
    public GameObject artefaktPrefab;

    public override void OnConversationEnd()
    {
        GameObject.FindWithTag("MainCamera").GetComponent<PostProcessing>().intensity.b = 1;
        GameObject.FindWithTag("Player").transform.position = new Vector3(79,8, 0);
        Instantiate(artefaktPrefab, new Vector3(68, 14), Quaternion.identity);
    }
}
