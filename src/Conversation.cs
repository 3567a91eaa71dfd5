/*
 * Dialogue node whose options each lead to another node; it may also give or take an item.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Conversation
{
    public List<Option> options = new List<Option>();
    public string text;
    public bool isEnd;
    public Item gift;
    public Item requirement;

    /// <summary>
    /// Returns the outcome of the first exact text match; throws when nothing matches.
    /// </summary>
    public Conversation Choose(string option)
    {
        foreach (var opt in options)
            if (opt.text == option)
                return opt.outcome;

        throw new System.Exception("Somehow you are calling Conversation.Choose() with a nonexistent option");
    }
}
