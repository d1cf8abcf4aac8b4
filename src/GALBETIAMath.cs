/*
 * Small 2D math helpers: angles and squared distances between points, an absolute difference, and
 * points on Bézier curves of degree two to five. Each GetBezier overload evaluates the Bernstein
 * form directly, taking p1 and p2 as the end points and the c arguments as control points in order
 * from p1.
 */
using UnityEngine;



public class GALBETIAMath
{

	/// <summary>
	/// Gives the angle in radians from the first point toward the second, in -π..π via Atan2, so
	/// (0,0) to (0,1) gives π/2.
	/// </summary>
	public static float getAim ( float x1, float y1, float x2, float y2 ) {
		float x = x2 - x1 ;
		float y = y2 - y1 ;
		return Mathf.Atan2(y, x) ;
	}

	public static float getAim ( Vector2 p1, Vector2 p2 ) {
		float x = p2.x - p1.x ;
		float y = p2.y - p1.y ;
		return Mathf.Atan2(y, x) ;
	}
    
	public static float getAim ( float tx, float ty, Vector2 p2 ) {
		float x = p2.x - tx ;
		float y = p2.y - ty ;
		return Mathf.Atan2(y, x) ;
	}

	/// <summary>
	/// Returns the squared distance without the square root, which is enough for comparing
	/// distances.
	/// </summary>
	public static float getLen2 ( Vector2 p1, Vector2 p2 ) {
		float x = p2.x - p1.x ;
		float y = p2.y - p1.y ;
		return (x*x+y*y) ;
	}
	/// <summary>
	/// The x difference is weighted 1.5 times, so dx 2 and dy 0 give 6 rather than 4.
	/// </summary>
	public static float getLen2_daen ( Vector2 p1, Vector2 p2 ) {
		float x = p2.x - p1.x ;
		float y = p2.y - p1.y ;
		return (x*x*1.5f+y*y) ;
	}


    /// <summary>
    /// Returns |a - b|, which CheckRightTime in GALBETIATime uses.
    /// </summary>
    static public double adsSa ( double a, double b) {
		double d = a - b;
        if ( d < 0 )
            d *= -1;
		return d ;
	}

    /// <summary>
    /// t is not clamped, so values outside 0..1 extrapolate. With p1 0, c1 1, p2 0 and t 0.5, the
    /// result is 0 + 2*0.5*0.5*1 + 0 = 0.5.
    /// </summary>
    static public float GetBezier(float p1, float c1, float p2, float t) //二次
    {
        float d = 1 - t;
        return t * t * p2 + 2 * t * d * c1 + d * d * p1;
    }

    //二次
    static public Vector2 GetBezier( Vector2 p1 , Vector2 c1 , Vector2 p2 ,float t)
    {
        float d = 1 - t;
         float x = t*t * p2.x + 2*t*d*c1.x + d*d*p1.x ;
         float y = t*t * p2.y + 2*t*d*c1.y + d*d*p1.y ;
         return new Vector2( x , y);
    }

    //三次
    static public Vector2 GetBezier(Vector2 p1, Vector2 c1, Vector2 c2 , Vector2 p2, float t)
    { 
        float op1x = p1.x;
        float op1y = p1.y;

        float oc1x = c1.x;
        float oc1y = c1.y;
        
        float oc2x = c2.x;
        float oc2y = c2.y;

        float op2x = p2.x;
        float op2y = p2.y;

        // The weights 1,3,3,1 multiply powers of t and d. They sum to (t + d)^3 = 1, so t 0
        // returns p1 and t 1 returns p2.
        float d = 1 - t;

            float x = t*t*t * op2x + 3*t*t*d*oc2x + 3*t*d*d*oc1x + d*d*d*op1x;
            float y = t*t*t * op2y + 3*t*t*d*oc2y + 3*t*d*d*oc1y + d*d*d*op1y;


        return new Vector2(x, y);
    }

    //四次
    static public Vector2 GetBezier(Vector2 p1, Vector2 c1, Vector2 c2, Vector2 c3, Vector2 p2, float t)
    {
        float op1x = p1.x;
        float op1y = p1.y;

        float oc1x = c1.x;
        float oc1y = c1.y;

        float oc2x = c2.x;
        float oc2y = c2.y;

        float oc3x = c3.x;
        float oc3y = c3.y;

        float op2x = p2.x;
        float op2y = p2.y;

        // The weights are the binomial coefficients 1,4,6,4,1.
        float d = 1 - t;

        float x = t * t * t * t * op2x + 4 * t * t * t * d * oc3x + 6 * t * t * d * d * oc2x + 4 * t * d * d * d * oc1x + d * d * d * d * op1x;
        float y = t * t * t * t * op2y + 4 * t * t * t * d * oc3y + 6 * t * t * d * d * oc2y + 4 * t * d * d * d * oc1y + d * d * d * d * op1y;

        return new Vector2(x, y);
    }

    //五次
    static public Vector2 GetBezier(Vector2 p1, Vector2 c1, Vector2 c2, Vector2 c3, Vector2 c4, Vector2 p2, float t)
    {
        float op1x = p1.x;
        float op1y = p1.y;

        float oc1x = c1.x;
        float oc1y = c1.y;

        float oc2x = c2.x;
        float oc2y = c2.y;

        float oc3x = c3.x;
        float oc3y = c3.y;

        float oc4x = c4.x;
        float oc4y = c4.y;

        float op2x = p2.x;
        float op2y = p2.y;

        // The weights are 1,5,10,10,5,1; the c1 term carries its 5 at the end of the product.
        float d = 1 - t;

        float x = t * t * t * t * t * op2x + 5 * t * t * t * t * d * oc4x + 10 * t * t * t * d * d * oc3x + 10 * t * t * d * d * d * oc2x + t * d * d * d * d * oc1x * 5 + d * d * d * d * d * op1x;
        float y = t * t * t * t * t * op2y + 5 * t * t * t * t * d * oc4y + 10 * t * t * t * d * d * oc3y + 10 * t * t * d * d * d * oc2y + t * d * d * d * d * oc1y * 5 + d * d * d * d * d * op1y;

        return new Vector2(x, y);
    }
}
