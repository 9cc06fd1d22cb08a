/*
 * A selectable creature: clicking it makes it the selected one through GameStateManager, and
 * selection turns its controller on, switches the scene to the creature's visible colours and
 * drives the animator.
 */
using UnityEngine;

public class Creature : MonoBehaviour
{
    public ColorFlags VisibleColors;

    public bool Selected
    {
        set
        {
            Controller.enabled = value;

            if (value == true)
            {
                ColorManager CM = FindObjectOfType<ColorManager>();
                CM.SetColors(VisibleColors);
            }

            Anim.SetBool("Selected", value);
        }
    }

    CreatureController Controller;
    Animator Anim;

    void Start()
    {
        Controller = GetComponentInChildren<CreatureController>();
        Anim = GetComponent<Animator>();
        // Deselects itself at start so its controller stays off until it is picked; deselecting
        // doesn't change the scene colours.
        Selected = false;
    }

    private void OnMouseDown()
    {
        GameStateManager GSM = FindObjectOfType<GameStateManager>();
        // The manager's setter deselects the previous creature before selecting this one.
        GSM.SelectedCreature = this;
    }

    private void OnMouseEnter()
    {
        Anim.SetBool("MouseOver", true);
    }

    private void OnMouseExit()
    {
        Anim.SetBool("MouseOver", false);
    }
}
