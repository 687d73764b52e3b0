/*
 * Splits a line on commas into 20 trimmed fields, leaving missing ones null and dropping any past
 * the 20th, so "a, b" gives a, b and 18 nulls.
 */
using UnityEngine;

public class ParseCsv {

    public string[] value = new string[ 20 ];

    public ParseCsv(){}
    public ParseCsv( string str ){ txtProcess( str ); }

    public void txtProcess( string str )
    {
        string[] temps = str.Split( ',' );

        for( var i=0;i<20;++i ){
            if( i < temps.Length ){
                value[i] = temps[ i ].Trim();
            } else {
                value[i] = null;
            }
        }
    }
}
