/*
 * Builds and reads a flat text record of fields written as "id:value,", with arrays as "[a,b]" and
 * strings as 'text'. Each setter returns the source with one field appended, and each getter finds
 * ",id:" through getH and cuts out the value. For example, setInt(",", "hp", 5) followed by
 * setIntA on "a" with {1,2} gives ",hp:5,a:[1,2],", and getIntA on "a" then returns {1,2}.
 */
using System;
using System.Globalization;


using System.Security.Cryptography;

using UnityEngine;
using TMPro;

public static class StringMakeData
{
	static public string setDoubleA ( string source, string id, double[] data ) {
		string str = "[" ;
		if ( data.Length >= 1 ) {
			// The invariant culture keeps the decimal mark a '.', so no comma appears inside a
			// number to split it when it is read back.
			str += data[0].ToString( CultureInfo.InvariantCulture ) ;
		}
		for ( int i = 1 ; i < data.Length ; i ++ ) {
			str += "," + data[i].ToString( CultureInfo.InvariantCulture ) ;
		}
		source += id + ":" + str +"]," ;
		return source ;
	}
    static public string setIntA ( string source, string id, int[] data ) {
		string str = "[" ;
		if ( data.Length >= 1 ) {
			str += data[0].ToString( CultureInfo.InvariantCulture ) ;
		}
		for ( int i = 1 ; i < data.Length ; i ++ ) {
			str += "," + data[i].ToString( CultureInfo.InvariantCulture ) ;
		}
		source += id + ":" + str +"]," ;
		return source ;
	}
    static public string setInt ( string source, string id, int data ) {
		source += id + ":" + data +"," ;
		return source ;
	}
	static public string setStr ( string source, string id, string data ) {
		source += id + ":'" + data +"'," ;
		return source ;
	}

    static public double[] getDoubleA ( string source, string id, int len = 0 ) {
		string str =  getH( source, id ) ;
        // A missing id or empty brackets give an array of len zeros instead.
        if ( str == String.Empty )
            return new double[len] ;

		string[] base_data = str.Split(',') ;
		double[] id_data = new double[base_data.Length] ;

		for ( int i = 0 ; i < id_data.Length ; i ++ ) {
			id_data[i] = double.Parse( base_data[i], CultureInfo.InvariantCulture )  ;
		}

		return id_data ;
	}
    /// <summary>
    /// A missing id or an empty "[]" gives an empty array.
    /// </summary>
    static public int[] getIntA ( string source, string id ) {
		string str =  getH( source, id ) ;
        if ( str == String.Empty )
            return new int[0] ;
		string[] base_data = str.Split(',') ;
		int[] id_data = new int[base_data.Length] ;

		for ( int i = 0 ; i < id_data.Length ; i ++ ) {
			id_data[i] = int.Parse( base_data[i], CultureInfo.InvariantCulture )  ;
		}

		return id_data ;
	}
	static public string getStr( string source, string id ) {
		return getH( source, id ) ;
	}
    static public int getInt ( string source, string id ) {
		// A missing id gives an empty string, which int.Parse rejects with an exception.
		return int.Parse(getH( source, id ))  ;
	}



	static string getH ( string source_str, string find ) {
		// The search includes the leading comma, so the first field is found only when the source
		// starts with one. The colon stops id "a" from matching "ab".
		string str_B =  indenxOfAndsubString( source_str, "," + find +":" ) ;

        if ( str_B == string.Empty )
            return str_B;

		string f = str_B.Substring ( 0 , 1 );

		if ( f == "[" ) {
			// An array ends at the first "]," and a string at the first "',"; a plain value ends
			// at the next comma.
			str_B = str_B.Substring( 1, str_B.IndexOf( "]," ) - 1 ) ;

			return str_B ;
		} else if ( f == "'" ) {
			str_B = str_B.Substring( 1, str_B.IndexOf( "'," ) - 1 ) ;

			return str_B ;
		} else {

			str_B = str_B.Substring( 0, str_B.IndexOf( "," ) ) ;

			return str_B ;
		}

	}



	static string indenxOfAndsubString ( string source_str, string find ) {
		int i = source_str.IndexOf( find ) ;
        if ( i == - 1 )
            return string.Empty;

		return source_str.Substring( i + find.Length );
	}
}
