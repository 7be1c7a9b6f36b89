/*
 * Scales a double by a looked-up factor, rounds it to an integer with Convert.ToInt32, and appends
 * a looked-up suffix string.
 */
using System;

internal sealed class NumberFormatter {

	internal static string FormatScaled( double value ) {
		int scaled = Convert.ToInt32( value * ResourceLookup.GetDoubleAt( 8 ) );
		return string.Concat( scaled.ToString(), ResourceStringLoader.GetString( 16684 ) );
	}
}
