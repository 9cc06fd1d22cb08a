/*
 * Holds which of the red, green and blue channels are present and turns them into display colours:
 * each present channel gets SaturationValue and each absent channel DesaturationValue. It is
 * serializable so it can be edited in the inspector, and the static properties give fresh
 * instances for the four basic sets.
 */
using UnityEngine;

[System.Serializable]
public class ColorFlags
{
    public bool Red;
    public bool Green;
    public bool Blue;

    [Range(0, 1)]
    public float SaturationValue = 0.8f;
    [Range(0, 1)]
    public float DesaturationValue = 0.1f;

    public ColorFlags(bool red, bool green, bool blue)
    {
        Red = red;
        Green = green;
        Blue = blue;
    }

    public Color GetColor()
    {
        float r = 0;
        float g = 0;
        float b = 0;

        if (Red)
        {
            r = SaturationValue;
        }
        else
        {
            r = DesaturationValue;
        }

        if (Green)
        {
            g = SaturationValue;
        }
        else
        {
            g = DesaturationValue;
        }

        if (Blue)
        {
            b = SaturationValue;
        }
        else
        {
            b = DesaturationValue;
        }

        // With the default values, red only gives (0.8, 0.1, 0.1, 1).
        return new Color(r, g, b, 1);
    }

    public Color GetDesaturated()
    {
        // Grey with every channel at DesaturationValue, used by ColorObject as its starting
        // colour.
        float d = DesaturationValue;
        return new Color(d, d, d, 1);
    }

    public Color GetOverlappingColor(ColorFlags other)
    {
        float r = 0;
        float g = 0;
        float b = 0;

        // A channel is saturated only when both sets have it; for example red+green against
        // red+blue gives only red. This instance's saturation values are used, not the other's.
        if (Red && other.Red)
        {
            r = SaturationValue;
        }
        else
        {
            r = DesaturationValue;
        }

        if (Green && other.Green)
        {
            g = SaturationValue;
        }
        else
        {
            g = DesaturationValue;
        }

        if (Blue && other.Blue)
        {
            b = SaturationValue;
        }
        else
        {
            b = DesaturationValue;
        }

        return new Color(r, g, b, 1);
    }



    public static ColorFlags BlackSpectrum
    {
        get
        {
            // Each static property builds a new instance, so changing one result doesn't affect
            // later calls.
            return new ColorFlags(false, false, false);
        }
    }

    public static ColorFlags RedSpectrum
    {
        get
        {
            return new ColorFlags(true, false, false);
        }
    }

    public static ColorFlags GreenSpectrum
    {
        get
        {
            return new ColorFlags(false, true, false);
        }
    }

    public static ColorFlags BlueSpectrum
    {
        get
        {
            return new ColorFlags(false, false, true);
        }
    }
}
