/*
 * Labels the button with an option's text, forcing a mesh update so the returned bounds fit that
 * text now; Click passes the option to the panel's Choose.
 */
using TMPro;
using UnityEngine;

public class ConversationOptionButton : MonoBehaviour
{
    ConversationObject _object;
    Option _option;

    public Bounds Setup(Option option, ConversationObject obj)
    {
        _option = option;
        _object = obj;
        
        var text = GetComponentInChildren<TMP_Text>();
        text.SetText(_option.text);
        text.ForceMeshUpdate();

        return text.textBounds;
    }

    public void Click()
    {
        _object.Choose(_option);
    }
}
