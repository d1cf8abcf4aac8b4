/*
 * Holds one touch's finger id, phase and screen position; setting Vec2 also copies its components
 * into x and y.
 */
using UnityEngine;

public class AppTouch
{

    public int FingerID;
    public TouchPhase Info;

    public float x;
    public float y;

    private Vector2 ttVec2;
    public Vector2 Vec2
    {
        set
        {
            ttVec2 = value;
            x = ttVec2.x;
            y = ttVec2.y;
        }
        get { return ttVec2; }
    }

}
