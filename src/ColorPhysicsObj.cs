/*
 * Switches its Rigidbody2D mass between EnabledMass while its colour is visible and DisabledMass
 * otherwise, and shows its colour on the SpriteRenderer.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class ColorPhysicsObj : ColorObject
{
    public float EnabledMass = 1f;
    public float DisabledMass = 50f;

    SpriteRenderer SR;
    Rigidbody2D RB;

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

    private void Awake()
    {
        SR = GetComponent<SpriteRenderer>();
        RB = GetComponent<Rigidbody2D>();

        // Sets the heavy mass in Awake, before the base Start disables it, so the body is heavy
        // from the first physics step.
        RB.mass = DisabledMass;
    }

    protected override void SetEnabled(bool value)
    {
        if (value)
        {
            RB.mass = EnabledMass;
        }
        else
        {
            RB.mass = DisabledMass;
        }
    }
}
