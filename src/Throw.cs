/*
 * Static null guards that throw ArgumentNullException without a parameter name; SetValues in
 * ScalarAnalysisSetup calls ForNull before clearing its items.
 */
namespace Agilent.B1500.Analysis.Methods {

	using System;

	/// <summary>
	/// (internally used) helper for throwing custom exceptions
	/// </summary>
	internal class Throw
	{
		public static void ForNull( object x )
		{
			if ( x == null )
			{
				throw new ArgumentNullException();
			}
		}

		public static void ForNullArgs( params object[] args )
		{
			// Checks the array itself first, since looping over a null array would throw
			// NullReferenceException instead.
			ForNull( args );
			foreach ( object argument in args )
			{
				if ( argument == null )
				{
					throw new ArgumentNullException();
				}
			}
		}
	}
}
