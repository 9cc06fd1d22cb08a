/*
 * Collects the ColorObjects in the scene once at Awake and pushes each new visible spectrum to all
 * of them, playing a sound with every change.
 */
using System.Collections.Generic;
using UnityEngine;

public class ColorManager : MonoBehaviour
{
    List<ColorObject> ColoredObjects = new List<ColorObject>();

    private ColorFlags _ColorsEnabled;
    public ColorFlags ColorsEnabled
    {
        get
        {
            return _ColorsEnabled;
        }

        set
        {
            // Compares references, since ColorFlags doesn't override equality; assigning a
            // different instance with the same flags still calls SetColors and plays the sound.
            if (_ColorsEnabled != value)
            {
                SetColors(value);
            }

            _ColorsEnabled = value;
        }
    }

    public AudioSource ColorChangeSound;

    private void Awake()
    {
        // Only objects found here are tracked; objects created later, or inactive at Awake, never
        // receive colour changes.
        foreach (var obj in FindObjectsOfType<ColorObject>())
        {
            ColoredObjects.Add(obj);
        }
    }

    public void SetColors(ColorFlags colors)
    {
        ColorChangeSound.Play();

        foreach (var obj in ColoredObjects)
        {
            obj.VisibleSpectrum = colors;
        }
    }

    public void SetColors(ColorFlags colors, AudioSource sound)
    {
        sound.Play();

        foreach (var obj in ColoredObjects)
        {
            obj.VisibleSpectrum = colors;
        }
    }

    public void DisableAllColors()
    {
        // The black spectrum has no channel, so every object is disabled and fades to its grey.
        SetColors(ColorFlags.BlackSpectrum);
    }
}
