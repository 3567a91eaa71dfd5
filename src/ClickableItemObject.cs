/*
 * Logs a message when the pointer enters or leaves this UI object, and does nothing else.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ClickableItemObject : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public void OnPointerEnter(PointerEventData data)
    {
        Debug.Log("ENTERRR");
    }

    public void OnPointerExit(PointerEventData data)
    {
        Debug.Log("EXIT");
    }
}
