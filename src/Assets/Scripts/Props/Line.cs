/*
 * Immutable line segment from Start to Last; its length is computed once in the constructor.
 */
using UnityEngine;

public class Line
{
    public Line(Vector3 s, Vector3 l){
        Start = s;
        Last = l;
        Magnitude = (l - s).magnitude;
    }

    public Vector3 Start{
        get;
        private set;
    }

    public Vector3 Last{
        get;
        private set;
    }

    public float Magnitude{
        get;
        private set;
    }
}
