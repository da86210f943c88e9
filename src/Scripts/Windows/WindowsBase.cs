/*
 * Base of the windows. windowsType identifies each window. Show and Hide switch the object on or
 * off and then run the optional callback, and subclasses wire their buttons in init.
 */
using System;
using UnityEngine;

public abstract class WindowsBase : MonoBehaviour
{
    public WindowsType windowsType;

    protected abstract void init();

    public void OnReset()
    {
        gameObject.SetActive(false);
    }

    public virtual void Show(Action callback = null)
    {
        gameObject.SetActive(true);
        callback?.Invoke();
    }

    public void Hide(Action callback = null)
    {
        gameObject.SetActive(false);
        callback?.Invoke();
    }
}
