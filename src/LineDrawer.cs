using UnityEngine;

public class LineDrawer : MonoBehaviour
{
    LineRenderer LR;

    [SerializeField]
    Transform[] Points;

    void Awake()
    {
        LR = GetComponent<LineRenderer>();

        // Sets positions without first setting positionCount, so the renderer must already have
        // enough points.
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
        LR.positionCount = Points.Length;
    }
}
