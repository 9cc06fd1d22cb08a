/*
 * Base for every object that reacts to the visible spectrum: setting VisibleSpectrum enables the
 * object if any of its channels is visible, then fades its colour toward the overlap. Subclasses
 * decide what enabling means and where ObjColor is stored.
 */
using UnityEngine;
using System.Collections;

public abstract class ColorObject : MonoBehaviour
{
    public ColorFlags Colors;
    public float LerpDuration = 1;

    protected abstract void SetEnabled(bool value);

    public ColorFlags VisibleSpectrum
    {
        set
        {
            // Enabled if at least one channel is shared; for example, a red+blue object under a
            // blue-only spectrum turns on.
            if (Colors.Red && value.Red || Colors.Green && value.Green || Colors.Blue && value.Blue)
            {
                SetEnabled(true);
            }
            else
            {
                SetEnabled(false);
            }

            /* Set object color */
            SetColor(value);
        }
    }

    /// <summary>
    /// Subclasses that don't override this keep a plain auto property, so fades only store a value.
    /// </summary>
    protected virtual Color ObjColor { get; set; }

    private void Start()
    {
        // Starts grey and disabled until the first spectrum is set.
        ObjColor = Colors.GetDesaturated();

        SetEnabled(false);
    }

    void SetColor(ColorFlags color)
    {
        // Earlier fades are not stopped, so one still running keeps writing ObjColor alongside the
        // new one until it ends.
        StartCoroutine(InterpolateColor(ObjColor, Colors.GetOverlappingColor(color)));
    }

    protected IEnumerator InterpolateColor(Color a, Color b)
    {
        float timer = 0;

        while (timer < LerpDuration)
        {
            timer += Time.deltaTime;

            // On the last frame t can pass 1, and Color.Lerp clamps it so the final write is
            // exactly b; with LerpDuration of 0 or less the loop never runs.
            float t = timer / LerpDuration;

            ObjColor = Color.Lerp(a, b, t);

            yield return new WaitForEndOfFrame();
        }
    }
}
