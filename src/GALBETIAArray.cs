/*
 * Converts a Dictionary<int, List<int>> to a compact string and back, with both directions sharing
 * one static FastString scratch buffer. The string is the key count (largest key plus one)
 * followed by ",key[v1,v2]" for each entry, so {0:[3,4], 2:[5]} becomes "3,0[3,4],2[5]".
 */
using System.Collections.Generic;
using UnityEngine;
using System;

using System.Linq;



public class GALBETIAArray {

    public static void shuffle<T>( List<T> list )
    {
    }


    static FastString tempFastString = new FastString( 32 ) ;


    /// <summary>
    /// The first element of each list is written without a leading comma and the rest with one; the
    /// count is known only after the loop, so it is put in front at the end.
    /// </summary>
    static public string Str_FromDictIntLInt( Dictionary<int, List<int>> d ) {
        tempFastString.Clear();
        int maxKey = 0 ;
        foreach ( KeyValuePair<int, List<int>> pair in d ) {
			int numKey = pair.Key;
			if ( maxKey < numKey )
				maxKey = numKey;
            tempFastString.Append( "," ).Append( numKey ) ;
            List<int> blockHands = pair.Value;
            tempFastString.Append( "[" ).Append( blockHands[0] ) ;
            for ( int i = 1 ; i < blockHands.Count ; i ++ ) {
                tempFastString.Append( "," ).Append( blockHands[i] );
            }
            tempFastString.Append( "]" );
        }
        return ( maxKey + 1 ).ToString() + tempFastString.ToString();
    }
    static public Dictionary<int, List<int>> DictIntLInt_FromStr( string s ) {
        Dictionary<int, List<int>> d = new Dictionary<int, List<int>>();
        if ( s == String.Empty )
            return d;
        // Probes every key from 0 to count-1 and skips those not found. An empty dictionary is the
        // count alone, with no comma.
        int maxLen = int.Parse( s.Split( ',' )[0] );
		for ( int i = 0 ; i < maxLen ; i ++ ) {
			// Builds the marker ",i[" in the shared buffer. For "3,0[3,4],2[5]", key 1 is absent
			// and skipped, and key 2 yields the text between its "[" and the next "]", which is
			// "5".
			string key = tempFastString.Clear().Append( "," ).Append( i ).Append( "[" ).ToString();
			int indexOf = s.IndexOf(key);
			// A match always comes after the leading count, so > 0 rejects only the not-found
			// result of -1.
			if ( indexOf > 0 ) {
				string ss = s.Substring( indexOf );
				int offLen = key.Length;
				ss = ss.Substring( offLen , ss.IndexOf( ']' ) - offLen  );
				string[] ary = ss.Split( ',' );
				List<int> l = new List<int>();
				for ( int j = 0 ; j < ary.Length ; j ++ ) {
					l.Add( int.Parse(ary[j]));
				}
				d.Add( i , l );
			}
		}
        return d;
    }

	/// <summary>
	/// a[0] seeds the minimum before the scan, so the array must hold at least one element.
	/// </summary>
	static public float MinArray( float[] a ) {
		float minV = a[0] ;
		for ( int i = 1 ; i < a.Length ; i++ ) {
			if ( a[i] < minV )
				minV = a[i];
		}
		return minV;
	}
}
