/*
 * Base for scene characters that open a conversation panel when the player walks into their
 * trigger. Entering spawns the conversation prefab under the canvas, sets it up with the
 * subclass's chosen conversation and raises activeConversation, so staying inside cannot open a
 * second panel. Leaving destroys the panel and clears the flag. Subclasses choose the conversation
 * and react when it ends.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public abstract class Character : MonoBehaviour
{
    GameObject _canvas;
    protected GameObject _conversationObject;
    [SerializeField]
    GameObject conversationPrefab;
    
    public bool activeConversation;
    public string Name;
    [HideInInspector]
    public Sprite sprite;

    protected void Start()
    {
        // Cached so the conversation panel can show this character's portrait.
        sprite = GetComponent<SpriteRenderer>().sprite;
        _canvas = GameObject.FindWithTag("Canvas");
    }

    protected void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player") && !activeConversation)
        {
            ShowConversation(DecideConversation());
        }
    }

    private void ShowConversation(Conversation conversation)
    {
        _conversationObject = Instantiate(conversationPrefab, _canvas.transform);
        _conversationObject.GetComponent<ConversationObject>().Setup(conversation,this);
        activeConversation = true;
    }

    protected virtual Conversation DecideConversation()
    {
        return null;
    }

    public virtual void OnConversationEnd()
    {
        
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            Destroy(_conversationObject);
            activeConversation = false;
        }
    }
}
