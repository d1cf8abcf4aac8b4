/*
 * Hashes text with MD5 into a hex string; GALBETIAStrBuffer holds two shared string constants.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Text;

public class GALBETIAStrBuffer {


    static readonly public string enemy = "enemy";
    static readonly public string my = "my";
}

public class GALBETIAStr {

    static public string GetMD5HashString( string text ) {
        byte[] data = Encoding.UTF8.GetBytes( text );
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] hash = md5.ComputeHash( data );
        md5.Clear();

        StringBuilder result = new StringBuilder();
        foreach ( byte b in hash ) {
            // "X2" gives two zero-padded uppercase hex digits per byte, so the 16 hash bytes
            // become 32 characters.
            result.Append( b.ToString( "X2" ) );
        }
        return result.ToString();
    }
}
