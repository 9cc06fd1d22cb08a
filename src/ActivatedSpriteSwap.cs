/*
 * Shows OnSprite while the linked switch is on and OffSprite while it is off, by swapping the
 * sprite on the required SpriteRenderer.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class ActivatedSpriteSwap : ActivatedObj
{
    public Sprite OnSprite;
    public Sprite OffSprite;

    SpriteRenderer SR;

    private void Awake()
    {
        SR = GetComponent<SpriteRenderer>();
    }

    protected override void SetActive(bool value)
    {
        if (value)
        {
            SR.sprite = OnSprite;
        }
        else if (!value)
        {
            SR.sprite = OffSprite;
        }
    }
}
