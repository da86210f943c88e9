/*
 * Puts a message on a child Text, plays a show animation, and after the given seconds plays a hide
 * animation.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Toast : MonoBehaviour {
    public void Show(string msg, float time) {
        // Cancels any pending hide, so a new toast gets its full time.
        StopAllCoroutines();
        GetComponentInChildren<Text>().text = msg;
        GetComponent<Animation>().Play("toastShow");
        StartCoroutine(Hide(time));
    }

    IEnumerator Hide(float time) {
        yield return new WaitForSeconds(time);
        GetComponent<Animation>().Play("toastHide");
    }
}
