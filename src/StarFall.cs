/*
 * Keeps the body floating with zero gravity until left Shift is held, then applies gravity scaled
 * by GravityPull after WaitTime seconds.
 */
using UnityEngine;
using System.Collections;

public class StarFall : MonoBehaviour
{
    Rigidbody2D RB;

    public float GravityPull = 1f;

    public float WaitTime = 2f;

    void Start()
    {
        RB = GetComponent<Rigidbody2D>();
        RB.gravityScale = 0f;
    }

    void Update()
    {
        if (Input.GetKey(KeyCode.LeftShift))
        {
            // GetKey is true on every frame Shift is held, so each such frame starts another
            // delayed coroutine; they all set the same gravity.
            StartCoroutine(CrashingStars());
        }
    }

    public IEnumerator CrashingStars()
    {
        yield return new WaitForSeconds(WaitTime);
        RB.gravityScale = GravityPull;
    }
}
