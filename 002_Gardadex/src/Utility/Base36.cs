// .NET base36 implementation

using System;

namespace Gardadex.Utility
{
	static class Base36
	{
		/// <summary>
		/// Both converters are built once and shared by every call.
		/// </summary>
		private static RennoLor.com.Framework.Convert.Converter to36 = RennoLor.com.Framework.Convert.Converter.Create( RennoLor.com.Framework.Convert.NumberBases.Decimal , RennoLor.com.Framework.Convert.NumberingSchemes.ZeroToZ , 36 , RennoLor.com.Framework.Convert.NumberingSchemes.ZeroToZ );
		private static RennoLor.com.Framework.Convert.Converter from36 = RennoLor.com.Framework.Convert.Converter.Create( 36 , RennoLor.com.Framework.Convert.NumberingSchemes.ZeroToZ , RennoLor.com.Framework.Convert.NumberBases.Decimal , RennoLor.com.Framework.Convert.NumberingSchemes.ZeroToZ );

		public static string FromInt32( int value )
		{
			// Example: 36 becomes "36", which converts to "10" in base 36.
			return to36.Convert( value.ToString() );
		}

		public static int ToInt32( string value )
		{
			// int.Parse throws FormatException or OverflowException if the converted text is not a
			// valid Int32.
			return int.Parse( from36.Convert( value ) );
		}
	}
}
