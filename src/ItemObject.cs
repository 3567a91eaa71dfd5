/*
 * Inventory image for one item that shows a destroy button while hovered, plus a use button for
 * usable items. Hovering spawns them as children, placed 20 units either side when both appear;
 * leaving destroys both.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ItemObject : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public GameObject destroyButtonPrefab;
    public GameObject useButtonPrefab;
    public Item item;
    GameObject _destroyButton;
    GameObject _useButton;
    public void OnPointerEnter(PointerEventData data)
    {
        _destroyButton = Instantiate(destroyButtonPrefab, transform.position + (item.usable? new Vector3(20,0,0):Vector3.zero), Quaternion.identity, transform);
        if (item.usable)
            _useButton = Instantiate(useButtonPrefab, transform.position+new Vector3(-20,0,0), Quaternion.identity, transform);
    }

    public void OnPointerExit(PointerEventData data)
    {
        Destroy(_destroyButton);
        Destroy(_useButton);
    }
}
