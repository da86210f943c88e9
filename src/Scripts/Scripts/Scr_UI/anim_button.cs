/*
 * Enlarges the object by 10% while it is pressed, then restores its size and invokes methods on
 * release, even when the release happens off the object.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class anim_button : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{

	public UnityEvent methods;

	public void OnPointerDown(PointerEventData eventData){
		transform.localScale = Vector3.one * 1.1f;
	}

	public void OnPointerUp(PointerEventData eventData){
		transform.localScale = Vector3.one;
		methods.Invoke ();
	}
}
