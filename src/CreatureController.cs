/*
 * Reads A, D and Space each frame to drive the creature's Rigidbody2D: horizontal speed depends on
 * whether the feet are grounded, and a jump adds upward velocity only when grounded. It also sets
 * the animator's Moving flag.
 */
using UnityEngine;

public class CreatureController : MonoBehaviour
{
    public float MoveSpeed = 4f;
    public float AirbornSpeed = 1f;
    public float JumpForce = 5f;

    public FeetCollider Feet;

    Rigidbody2D RB;
    Animator Anim;

    void Start()
    {
        // Searches this object and its parents, so the controller can sit on a child of the body.
        RB = GetComponentInParent<Rigidbody2D>();
        Anim = GetComponentInParent<Animator>();
    }

    void Update()
    {
        Move();
        Jump();
    }

    void Move()
    { 
        Vector2 delta = Vector2.zero;

        if (Input.GetKey(KeyCode.A))
        {
            delta += Vector2.left;
        }

        // Holding both keys cancels to zero.
        if (Input.GetKey(KeyCode.D))
        {
            delta += Vector2.right;
        }

        float speed = MoveSpeed;

        if (!Feet.IsGrounded)
        {
            speed = AirbornSpeed;
        }

        // Replaces only the horizontal velocity and keeps the vertical one, so gravity and jumps
        // are left alone.
        RB.velocity = new Vector2(delta.x * speed, RB.velocity.y);

        // Checks the whole velocity, so a grounded creature with only vertical speed also counts
        // as moving.
        if (RB.velocity != Vector2.zero && Feet.IsGrounded)
        {
            Anim.SetBool("Moving", true);
        }
        else
        {
            Anim.SetBool("Moving", false);
        }
    }

    void Jump()
    {
        if (Input.GetKeyDown(KeyCode.Space) && Feet.IsGrounded)
        {
            RB.velocity += Vector2.up * JumpForce;
        }
    }
}
