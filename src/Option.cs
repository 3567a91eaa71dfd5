/*
 * One reply choice: its button label and the conversation it leads to.
 */
using UnityEngine;

[System.Serializable]
public class Option
{
    public string text;
    public Conversation outcome;
}
