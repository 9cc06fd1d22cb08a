/*
 * A pressure switch that counts collisions: the count going up turns it on, and reaching zero
 * turns it off, each time playing a sound and setting the animator's Pressed flag.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class WeightedSwitch : SwitchObject
{
    public AudioSource OnSound;
    public AudioSource OffSound;
    Animator Anim;

    int _Contacts = 0;
    int Contacts
    {
        get
        {
            return _Contacts;
        }

        set
        {
            // Each new contact while pressed fires the on event and sound again; a body leaving
            // doesn't.
            if (value >= 1 && value > _Contacts)
            {
                SwitchEnabled = true;
                Anim.SetBool("Pressed", true);
                PlayOnSound();
            }
            else if (value == 0)
            {
                SwitchEnabled = false;
                Anim.SetBool("Pressed", false);
                PlayOffSound();
            }
            else if (value < 0)
            {
                // A negative count is reset through a recursive set to zero, which also runs the
                // off branch, with its event and sound, before storing 0.
                Contacts = 0;
                return;
            }
            // Decreases that stay above zero only store the count; for example, going from 2 to 1
            // keeps the switch pressed silently.
            _Contacts = value;
        }
    }

    private void Awake()
    {
        Anim = GetComponent<Animator>();
    }

    void PlayOnSound()
    {
        PlaySound(OnSound);
    }

    void PlayOffSound()
    {
        PlaySound(OffSound);
    }

    void PlaySound(AudioSource sound)
    {
        sound.Play();
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // Each collision enter raises the count by one and each exit lowers it.
        Contacts++;
    }

    void OnCollisionExit2D(Collision2D collision)
    {
        Contacts--;
    }
}
