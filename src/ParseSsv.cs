/*
 * Splits a line on single spaces into token, the first word, and up to 20 following words in a
 * fresh value array, padded with null. For example, "bgm x 1.5" gives token bgm, then x and 1.5.
 */
using UnityEngine;

public class ParseSsv {

    public string token;
    public string[] value = new string[ 20 ];

    public ParseSsv(){}
    public ParseSsv( string str ){ txtProcess( str ); }

    public void txtProcess( string str )
    {
        // Consecutive spaces produce empty entries that take their own slots.
        string[] temps = str.Split( ' ' );

        this.token = temps[0].Trim();
        this.value = new string[ 20 ];

        for( var i=0;i<20;++i ){
            if( i < temps.Length - 1 ){
                this.value[i] = temps[ i + 1 ].Trim();
            } else {
                this.value[i] = null;
            }
        }
    }
}
