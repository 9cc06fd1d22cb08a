/*
 * Activates ToggleObject while its colour is visible and deactivates it otherwise, or does the
 * reverse when InvertToggle is set.
 */
using UnityEngine;

public class ColorObjToggle : ColorObject
{
    public GameObject ToggleObject;
    public bool InvertToggle = false;

    protected override void SetEnabled(bool value)
    {
        if (!InvertToggle)
        {
            ToggleObject.SetActive(value);
        }

        else if (InvertToggle)
        {
            ToggleObject.SetActive(!value);
        }
    }
}
