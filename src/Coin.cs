/*
 * An ItemCharacter with no changes: it talks, then removes itself.
 */
using UnityEngine;

public class Coin : ItemCharacter
{
}
