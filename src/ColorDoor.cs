/*
 * A coloured door whose collider is active only while its colour is visible; a creature entering
 * its trigger removes the marker object and fades the door to white.
 */
using UnityEngine;

public class ColorDoor : ColorObject
{
    SpriteRenderer SR;
    Collider2D Col;

    public GameObject XSpriteObj;

    void Awake()
    {
        SR = GetComponent<SpriteRenderer>();
        Col = GetComponent<Collider2D>();
    }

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

    protected override void SetEnabled(bool value)
    {
        Col.enabled = value;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Creature creature = collision.GetComponent<Creature>();
        if (creature != null)
        {
            Destroy(XSpriteObj);

            GameStateManager GSM = FindObjectOfType<GameStateManager>();
            // The level completes only when the creature that entered is the currently selected
            // one; any other creature still removes the marker and whitens the door.
            if (GSM.SelectedCreature == creature)
            {
                GSM.CompleteLevel();
            }

            // Fades from the current colour to white over LerpDuration.
            StartCoroutine(InterpolateColor(ObjColor, Color.white));
        }
    }
}
