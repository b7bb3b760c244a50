using System;
using System.Globalization;

namespace LANNOTRA
{
	/// <summary>
	/// Conversions between the text boxes' text and the values sent to the module.
	/// </summary>
	public static class Utility
	{
		/// <summary>
		/// The number a text box holds, "." as the decimal point; 0 for an empty box or text
		/// that is no number.
		/// </summary>
		public static float Str2Float(string text)
		{
			float value;
			if ( !float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) )
			{
				value = 0;
			}
			return value;
		}

		/// <summary>
		/// The sign, the integer part padded with zeros to intDigits, a point and fracDigits
		/// decimals: Float2Str(2.5f, 3, 3) is "+002.500".
		/// </summary>
		public static string Float2Str(float value, int intDigits, int fracDigits)
		{
			string format = new String('0', intDigits) + "." + new String('0', fracDigits);
			return ( value < 0 ? "-" : "+" ) + Math.Abs(value).ToString(format, CultureInfo.InvariantCulture);
		}
	}
}
