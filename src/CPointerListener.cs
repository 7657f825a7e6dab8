using UnityEngine;
using UnityEngine.EventSystems;

// pressed is true while the pointer is down on this button, so the player does not take the touch as a jump.
public class CPointerListener : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public bool pressed;

    public void OnPointerDown(PointerEventData eventData)
    {
        pressed = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        pressed = false;
    }
}
