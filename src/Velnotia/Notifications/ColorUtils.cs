/*
 * Turns a Color into a six-digit uppercase RRGGBB hex string with no '#'. Each channel is scaled
 * to 0–255 and truncated. For example, 0.5 gives 127, which splits into 7 and 15, giving "7F".
 */
using UnityEngine;

namespace Velnotia.Notifications {
	/// <summary>
	/// HEX color.
	/// </summary>
	public class ColorUtils
	{
		/// <summary>
		/// Maps a value from 0 to 15 to its hex digit.
		/// </summary>
		private static string GetHex( int num )
		{
			string codeX = "0123456789ABCDEF";
			string hex = "" + codeX[ num ];
			return hex;
		}

		public static string ToHtmlStringRGB( Color color )
		{
			float r, g, b;
			r = color.r*255;
			g = color.g*255;
			b = color.b*255;

			string r0 = GetHex( (int)r / 16 );
			string r1 = GetHex( (int)r % 16 );
			
			string g0 = GetHex( (int)g / 16 );
			string g1 = GetHex( (int)g % 16 );
			
			string b0 = GetHex( (int)b / 16 );
			string b1 = GetHex( (int)b % 16 );
			
			string hex = r0 + r1 + g0 + g1 + b0 + b1;
			return hex;
		}
	}
}
