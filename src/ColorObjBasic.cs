/*
 * A sprite that only changes colour: ObjColor maps to the SpriteRenderer's colour and enabling
 * does nothing, so it just fades with each spectrum.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class ColorObjBasic : ColorObject
{
    protected override Color ObjColor
    {
        get
        {
            return SR.color;
        }

        set
        {
            SR.color = value;
        }
    }

    protected override void SetEnabled(bool value) { }

    SpriteRenderer SR;

    void Awake()
    {
        SR = GetComponent<SpriteRenderer>();
    }
}
