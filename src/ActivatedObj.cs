/*
 * Subscribes in Start to the assigned switch's toggle event and passes each reported on/off state
 * to the subclass's SetActive.
 */
using UnityEngine;

public abstract class ActivatedObj : MonoBehaviour
{
    public SwitchObject Switch;

    protected abstract void SetActive(bool value);

    void Start()
    {
        Switch.SwitchToggled += OnSwitchToggled;
    }

    public void OnSwitchToggled(System.Object sender, SwitchEventArgs args)
    {
        SetActive(args.IsOn);
    }
}
