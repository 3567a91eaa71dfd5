/*
 * Shows one conversation node in a panel and advances it. Setup must run first: it stores the node
 * and speaker, finds the Options, Character, Name and Text children and draws. Each option gets a
 * button whose Click calls Choose, which moves to the outcome node, takes its requirement and
 * gives its gift through the player's Inventory, then redraws or, at an end node, notifies the
 * character and destroys the panel.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ConversationObject : MonoBehaviour
{
    [SerializeField] GameObject buttonPrefab;

    Conversation _conversation;
    Character _character;

    Transform _options;
    Image _characterImage;
    TMP_Text _name;
    TMP_Text _text;

    public void Setup(Conversation conversation, Character character)
    {
        _conversation = conversation;
        _character = character;
        
        _options = transform.Find("Options");
        _characterImage = transform.Find("Character").GetComponent<Image>();
        _name = transform.Find("Name").GetComponent<TMP_Text>();
        _text = transform.Find("Text").GetComponent<TMP_Text>();

        RefreshGraphics();
    }

    private void RefreshGraphics()
    {
        _characterImage.sprite = _character.sprite;

        _name.SetText(_character.Name);
        _text.SetText(_conversation.text);

        // Clears the previous node's buttons so a redraw after Choose starts with an empty row.
        foreach (Transform t in _options)
        {
            Destroy(t.gameObject);
        }
        // Corners come back as bottom-left, top-left, top-right, bottom-right, so [1] is where the
        // first row starts and [2].x is the right edge.
        var worldCorners = new Vector3[4];
        _options.GetComponent<RectTransform>().GetWorldCorners(worldCorners);
        
        Vector2 cur = worldCorners[1];
        foreach (var option in _conversation.options)
        {
            var button = Instantiate(buttonPrefab, _options);
            button.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            Vector2 size = button.GetComponent<ConversationOptionButton>().Setup(option,this).size;
            var t = button.GetComponent<RectTransform>();
            // Pads by 10 on each axis, so text bounds of 80x20 give a 90x30 button.
            size += Vector2.one * 10;
            // The button stays on the current row if its right edge is left of the rect's edge;
            // otherwise the row drops by this button's height and restarts at the left. Either way
            // cur is the top-left, so half the size is added to centre it.
            if (cur.x + size.x < worldCorners[2].x)
            {
                t.position = cur + new Vector2(size.x, -size.y) / 2;
                cur += Vector2.right * size.x;
            }
            else
            {
                cur = new Vector2(worldCorners[1].x, cur.y - size.y);
                t.position = cur + new Vector2(size.x, -size.y) / 2;
                cur += Vector2.right * size.x;
            }
            t.sizeDelta = size;
        }
    }

    public void Choose(Option option)
    {
        _conversation = option.outcome;
        
        if (_conversation.requirement.Name != "")
        {
            GameObject.FindWithTag("Player").GetComponent<Inventory>().Remove(_conversation.requirement);
        }

        if (_conversation.gift.Name != "")
        {
            GameObject.FindWithTag("Player").GetComponent<Inventory>().Add(_conversation.gift);
        }
        
        if (_conversation.isEnd)
        {
            _character.activeConversation = false;
            _character.OnConversationEnd();
            Destroy(gameObject);
        }
        else
        {
            RefreshGraphics();
        }
    }

    public void Destroy()
    {
        _character.activeConversation = false;
        Destroy(gameObject);
    }
}
