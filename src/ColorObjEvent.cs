/*
 * Invokes its UnityEvent each time a spectrum sharing its colour is set; being disabled does
 * nothing.
 */
using UnityEngine;
using UnityEngine.Events;

public class ColorObjEvent : ColorObject
{
    public UnityEvent Event;

    protected override void SetEnabled(bool value)
    {
        if (value)
        {
            Event.Invoke();
        }
    }
}
