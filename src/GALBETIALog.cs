/*
 * Debug-logging helpers that turn dictionaries, arrays and lists into text and send it to the
 * Unity console. Each item is written as "key:value" or "element,", and the separator is kept
 * after the last item too. A null collection is reported as text rather than thrown on. The NotBom
 * variants skip any key in which the cached byte-order-mark string is found.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class GALBETIALog
{

    /// <summary>
    /// Wraps the text in Unity rich-text color tags so the console shows it in red.
    /// </summary>
    public static void red(String str)
    {
        Debug.Log("<color=red>" + str + "</color>");
    }


    /// <summary>
    /// Null gives the text "Dict NULL" and an empty dictionary gives an empty string; the default
    /// separator is a newline.
    /// </summary>
    public static string GetDictStr<T1,T2>(Dictionary<T1, T2> d , string valueLastAdd = "\n" ) {
		
		if ( d == null )
			return "Dict NULL";
		string hitStr = string.Empty;
		foreach( KeyValuePair<T1, T2> e in d) {
			hitStr += e.Key + ":" + e.Value + valueLastAdd;
		}
		return hitStr;
	}
    public static void dict( Dictionary<string, string> d) {
        Debug.Log( GetDictStr( d, "," ) );
    }
    public static void dict( Dictionary<string, string> d , string title ) {
        Debug.Log( title + " " + GetDictStr( d, "," ));
    }
    public static void dictN<T1,T2>( Dictionary<T1, T2> d , string title ) {
        Debug.Log( title + "\n" + GetDictStr( d ));
    }

    public static void dictNNotBom<T2>( Dictionary<string, T2> d , string str ) {
        Debug.Log( GetStrDictNNotBom( d , str ));
    }
    
	public static string GetStrDictNotBom<T2>( Dictionary<string, T2> d) {
		
		if ( d == null )
			return ("Dict NULL");
		string hitStr = string.Empty;
        string bomStr = GetBOMStr() ;
		foreach( KeyValuePair<string, T2> e in d) {
            if ( e.Key.IndexOf( bomStr ) >= 0 )
                continue;
			hitStr += e.Key + ":" + e.Value + ",";
		}
		return hitStr;
	}
    /// <summary>
    /// Unlike GetStrDictNotBom, a null dictionary here is also logged and returns "null", and the
    /// entries follow a title line.
    /// </summary>
    public static string GetStrDictNNotBom<T2>( Dictionary<string, T2> d, string str ) {
        
        if ( d == null ) {
            Debug.Log(" Dict NULL");
            return "null";
        }
        string hitStr = str + "\n";
        string bomStr = GetBOMStr();
        foreach ( KeyValuePair<string, T2> e in d ) {
            if ( e.Key.IndexOf( bomStr ) >= 0 )
                continue;
            hitStr += e.Key + ":" + e.Value + "\n";
        }
        return hitStr;
    }
    
    /// <summary>
    /// For a Dictionary&lt;int, X[]&gt; argument, C# picks this overload over the generic dictN
    /// because its parameter type is more specific, so the arrays print element by element rather
    /// than as a type name.
    /// </summary>
    public static void dictN<T>( Dictionary<int, T[]> d, string str ) {
        
        if ( d == null ) {
            Debug.Log(" Dict NULL");
            return ;
        }
        string hitStr = str + "\n";
        foreach ( KeyValuePair<int, T[]> e in d ) {
            hitStr += e.Key + ":" + GetLogA(e.Value, "" ) + "\n";
        }
        Debug.Log( hitStr );
    }


	public static void logA<T> ( T[] t  , string addStr = "" ) {
		Debug.Log( addStr + GetLogA( t , string.Empty ) );
	}
    /// <summary>
    /// {1,2} gives "[1,2,]". A null array is logged and its message is returned after addStr.
    /// </summary>
    public static string GetLogA< T >( T[] t , string addStr = "" ) {
        if ( t == null ) {
            Debug.Log(" Array NULL");
            return addStr + "Arrya NULL";
        }
        
        string hitStr = "[";
        if ( t != null ) {
            foreach ( var e in t ) {
                hitStr += e + ",";
            }
        }
        hitStr += "]";
        return addStr + hitStr;
    }
    public static string GetLogList< T >( List<T> t, string addStr = "" ) {
        
        if ( t == null ) {
            Debug.Log(" Array NULL");
            return addStr + "Arrya NULL";
        }

        string hitStr = "[";
        if ( t != null ) {
            foreach ( var e in t ) {
                hitStr += e + ",";
            }
        }
        hitStr += "]";
        return addStr + hitStr;
    }
    
    //文字のとき BOMEncodeの問題を直接解決するものでは無い
	static string TBOMStr = string.Empty;
    /// <summary>
    /// Built on first use and cached in TBOMStr; the empty initial value marks it as not yet built.
    /// </summary>
    static string GetBOMStr() {
        // BOM
        if ( TBOMStr.Length == 0 ) {
            byte[] BOM = new byte[3];
			BOM[0] = 0xef; BOM[1] = 0xbb; BOM[2] = 0xbf;
            TBOMStr = System.Text.Encoding.UTF8.GetString(BOM);
        }
        return TBOMStr ;
    }
}
