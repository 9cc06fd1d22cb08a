/*
 * Counts colliders overlapping the feet trigger; the creature is grounded while at least one is
 * inside.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class FeetCollider : MonoBehaviour
{
    int Contacts = 0;

    public bool IsGrounded
    {
        get
        {
            if (Contacts >= 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // Every overlapping collider counts, since nothing filters what it touches.
        Contacts++;
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        Contacts--;
    }
}
