/*
 * Moves a platform between its starting position and a target transform when its switch toggles,
 * and carries any creature standing in its trigger area along with it.
 */
using UnityEngine;
using System.Collections;

public class ActivatedPlatform : ActivatedObj
{
    public float TravelSpeed = 2.5f;
    public Transform ActivatedPosition;

    Vector2 StartPosition;
    Vector3 Velocity = Vector2.zero;

    private void Awake()
    {
        StartPosition = transform.position;
    }

    protected override void SetActive(bool value)
    {
        // Stops a move still in progress, so the new move starts from wherever the platform is now
        // and only one coroutine moves it.
        StopAllCoroutines();

        if (value)
        {
            StartCoroutine(Move(transform.position, ActivatedPosition.position));
        }
        else if (!value)
        {
            StartCoroutine(Move(transform.position, StartPosition));
        }
    }
    
    IEnumerator Move(Vector2 start, Vector2 end)
    {
        Vector2 range = end - start;
        Vector2 moveDir = range.normalized;
        // Duration is distance over speed; for example, 5 units at 2.5 units per second gives 2
        // seconds of movement.
        float duration = range.magnitude / TravelSpeed;
        float timer = 0;

        while (timer < duration)
        {
            timer += Time.deltaTime;
            // Moves by a fixed step of speed times frame time along the direction each frame
            // rather than interpolating between the two points.
            Velocity = moveDir * TravelSpeed * Time.deltaTime;
            transform.position += Velocity;
            yield return new WaitForEndOfFrame();
        }

        Velocity = Vector2.zero;
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        Creature creature = collision.GetComponent<Creature>();
        if (creature != null)
        {
            // Parenting the creature to the platform makes the platform's movement carry it along.
            creature.transform.parent = transform;
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        Creature creature = collision.GetComponent<Creature>();
        if (creature != null)
        {
            // Unparents the creature on exit so it moves on its own again.
            creature.transform.parent = null;
        }
    }
}
