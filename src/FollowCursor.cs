/*
 * Hides the system cursor and moves this object to the mouse's world position every frame, with z
 * set to 0.
 */
using UnityEngine;

public class FollowCursor : MonoBehaviour
{
    TrailRenderer TR;

    void Start()
    {
        Cursor.visible = false;
        TR = GetComponent<TrailRenderer>();
    }

    void Update()
    {
        Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        transform.position = mousePos;
    }
}
