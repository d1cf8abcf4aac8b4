/*
 * Random helpers that draw from either a TickCount-seeded System.Random or UnityEngine.Random.
 */
using UnityEngine;
using System;


public class GALBETIARandom 
{
	static System.Random cRandom = new System.Random(Environment.TickCount);

	/// <summary>
	/// b is the width, not the upper bound, so (2, 3) gives [2, 5).
	/// </summary>
	static public float ThreadRandom( float a, float b ) {
		float r = (float) cRandom.NextDouble () ;

		return a + r*b ;
	}
	static public float ThreadVaule() {
		return (float) cRandom.NextDouble () ;
	}
    static public float plusMinus(){
		return (UnityEngine.Random.value < 0.5)? +1 : -1 ;
	}

    static public float plusMinus( float r ){
		return (UnityEngine.Random.value < r)? +1 : -1 ;
	}

	/// <summary>
	/// Returns 1 plus or minus a random offset; plusMin 0.1 and r 0.2 give 0.7..0.9 or 1.1..1.3.
	/// </summary>
	static public float plusMinus_range_base1( float plusMin, float r ){
		float wP = (UnityEngine.Random.value < 0.5)? +1 : -1 ;
		float t = plusMin + (UnityEngine.Random.value*r) ;
        return 1 +(wP*t);
	}

	static public T GetAryRand<T>( T[] ary ) {
		return ary[ UnityEngine.Random.Range( 0, ary.Length) ] ;
	}

}
