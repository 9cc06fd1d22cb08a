/*
 * Draws a line through the given transforms' positions once at Awake; later movement of those
 * transforms isn't followed.
 */
using UnityEngine;

public class LineDrawer : MonoBehaviour
{
    LineRenderer LR;

    [SerializeField]
    Transform[] Points;

    void Awake()
    {
        LR = GetComponent<LineRenderer>();
        SetUpLine();

        for (int i = 0; i < Points.Length; i++)
        {
            LR.SetPosition(i, Points[i].position);
        }
    }

    void Update()
    {

    }

    void SetUpLine()
    {
        // The count must be set before SetPosition, which accepts only indices below it.
        LR.positionCount = Points.Length;
    }
}
