/*
 * Base for switches: setting SwitchEnabled raises SwitchToggled with the new state for subscribers
 * such as ActivatedObj. Nothing is stored, so every assignment raises the event, even one that
 * repeats the state.
 */
using UnityEngine;
using System;

public abstract class SwitchObject : MonoBehaviour
{    
    public bool SwitchEnabled
    {
        set
        {
            // Skips raising the event when nobody has subscribed.
            if (SwitchToggled != null)
            {
                SwitchToggled(this, new SwitchEventArgs(value));
            }
        }
    }

    public event EventHandler<SwitchEventArgs> SwitchToggled;
}

public class SwitchEventArgs : EventArgs
{
    public bool IsOn;

    public SwitchEventArgs(bool isOn)
    {
        IsOn = isOn;
    }
}
