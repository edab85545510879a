/*
 * Builds the readout functions for the scripting layer, each a Function that pairs an "@" label
 * with a readout object bound to an IAnalysisSuite. Each public static Create method builds one
 * such function. The static constructor gathers delegates to all of these methods into one array,
 * and CreateAllFunctionSet walks that array to build a complete set for a given suite. Label
 * suffixes count from one while the index arguments passed to the readout constructors count from
 * zero, so "@MY1" is built with index 0. Labels without a digit suffix use the readout constructor
 * overload that omits that index.
 */
namespace Agilent.B1500.Analysis.Methods
{
	using Agilent.B1500.Scripting;
	using Agilent.B1500.Analysis.Methods.ServiceInterface;

	/// <summary>
	/// Static-only factory for readout functions; every label constant below is used by exactly one
	/// Create method, and every Create method is registered once in the creators array.
	/// </summary>
	public class ReadoutFunctionProvider
	{
		// @MI
		private const string MI_LABEL = "@MI";

		// @MX
		private const string MX_LABEL = "@MX";

		// @MY
		// @MYn
		private const string MY_LABEL = "@MY";
		/// <summary>
		/// The numbered MY labels map suffix n to index n - 1 in CreateMYn, so these eight labels
		/// cover indices 0 through 7.
		/// </summary>
		private const string MY1_LABEL = "@MY1";
		private const string MY2_LABEL = "@MY2";
		private const string MY3_LABEL = "@MY3";
		private const string MY4_LABEL = "@MY4";
		private const string MY5_LABEL = "@MY5";
		private const string MY6_LABEL = "@MY6";
		private const string MY7_LABEL = "@MY7";
		private const string MY8_LABEL = "@MY8";

		// @IX
		private const string IX_LABEL = "@IX";

		// @IY
		// @IYn
		private const string IY_LABEL = "@IY";
		private const string IY1_LABEL = "@IY1";
		private const string IY2_LABEL = "@IY2";
		private const string IY3_LABEL = "@IY3";
		private const string IY4_LABEL = "@IY4";
		private const string IY5_LABEL = "@IY5";
		private const string IY6_LABEL = "@IY6";
		private const string IY7_LABEL = "@IY7";
		private const string IY8_LABEL = "@IY8";

		// @L1CO
		// @L2CO
		private const string L1CO_LABEL = "@L1CO";
		/// <summary>
		/// L1CO and L2CO differ only in the first index passed to ReadoutLmCO, 0 for L1 and 1 for
		/// L2.
		/// </summary>
		private const string L2CO_LABEL = "@L2CO";

		// @L1G
		// @L1Gn
		private const string L1G_LABEL = "@L1G";
		private const string L1G1_LABEL = "@L1G1";
		private const string L1G2_LABEL = "@L1G2";
		private const string L1G3_LABEL = "@L1G3";
		private const string L1G4_LABEL = "@L1G4";
		private const string L1G5_LABEL = "@L1G5";
		private const string L1G6_LABEL = "@L1G6";
		private const string L1G7_LABEL = "@L1G7";
		private const string L1G8_LABEL = "@L1G8";

		// @L2G
		// @L2Gn
		private const string L2G_LABEL = "@L2G";
		private const string L2G1_LABEL = "@L2G1";
		private const string L2G2_LABEL = "@L2G2";
		private const string L2G3_LABEL = "@L2G3";
		private const string L2G4_LABEL = "@L2G4";
		private const string L2G5_LABEL = "@L2G5";
		private const string L2G6_LABEL = "@L2G6";
		private const string L2G7_LABEL = "@L2G7";
		private const string L2G8_LABEL = "@L2G8";

		// @L1X
		private const string L1X_LABEL = "@L1X";

		// @L1Y
		// @L1Yn
		private const string L1Y_LABEL = "@L1Y";
		/// <summary>
		/// Same two-index rule as the G labels, applied to ReadoutLmYn with first index 0 for the
		/// L1 prefix.
		/// </summary>
		private const string L1Y1_LABEL = "@L1Y1";
		private const string L1Y2_LABEL = "@L1Y2";
		private const string L1Y3_LABEL = "@L1Y3";
		private const string L1Y4_LABEL = "@L1Y4";
		private const string L1Y5_LABEL = "@L1Y5";
		private const string L1Y6_LABEL = "@L1Y6";
		private const string L1Y7_LABEL = "@L1Y7";
		private const string L1Y8_LABEL = "@L1Y8";

		// @L2X
		private const string L2X_LABEL = "@L2X";

		// @L2Y
		// @L2Yn
		private const string L2Y_LABEL = "@L2Y";
		private const string L2Y1_LABEL = "@L2Y1";
		private const string L2Y2_LABEL = "@L2Y2";
		private const string L2Y3_LABEL = "@L2Y3";
		private const string L2Y4_LABEL = "@L2Y4";
		private const string L2Y5_LABEL = "@L2Y5";
		private const string L2Y6_LABEL = "@L2Y6";
		private const string L2Y7_LABEL = "@L2Y7";
		private const string L2Y8_LABEL = "@L2Y8";
		
		// @CX
		private const string CX_LABEL = "@CX";

		// @CY
		// @CYn
		private const string CY_LABEL = "@CY";
		/// <summary>
		/// CY1 through CY8 follow the single-index rule, giving ReadoutCYn indices 0 through 7.
		/// </summary>
		private const string CY1_LABEL = "@CY1";
		private const string CY2_LABEL = "@CY2";
		private const string CY3_LABEL = "@CY3";
		private const string CY4_LABEL = "@CY4";
		private const string CY5_LABEL = "@CY5";
		private const string CY6_LABEL = "@CY6";
		private const string CY7_LABEL = "@CY7";
		private const string CY8_LABEL = "@CY8";

		/// <summary>
		/// Common signature shared by every Create method, so that all of them can be held in one
		/// array and invoked the same way.
		/// </summary>
		private delegate Function CreateMethod(IAnalysisSuite suite);
		/// <summary>
		/// Filled once by the static constructor and read by CreateAllFunctionSet; its length, 71
		/// entries, sets the size of every full function set.
		/// </summary>
		private static CreateMethod[] creators;

		/// <summary>
		/// The runtime runs this before the first static member is accessed, so creators is already
		/// populated whenever CreateAllFunctionSet reads it.
		/// </summary>
		static ReadoutFunctionProvider()
		{
			// Entry order here is the order of the array returned by CreateAllFunctionSet; a new
			// Create method that is not added to this list is never part of the full set.
			creators = new CreateMethod[]{
					new CreateMethod(CreateMI),
					new CreateMethod(CreateMX),
					new CreateMethod(CreateMY),
					new CreateMethod(CreateMY1),
					new CreateMethod(CreateMY2),
					new CreateMethod(CreateMY3),
					new CreateMethod(CreateMY4),
					new CreateMethod(CreateMY5),
					new CreateMethod(CreateMY6),
					new CreateMethod(CreateMY7),
					new CreateMethod(CreateMY8),
					new CreateMethod(CreateIX),
					new CreateMethod(CreateIY),
					new CreateMethod(CreateIY1),
					new CreateMethod(CreateIY2),
					new CreateMethod(CreateIY3),
					new CreateMethod(CreateIY4),
					new CreateMethod(CreateIY5),
					new CreateMethod(CreateIY6),
					new CreateMethod(CreateIY7),
					new CreateMethod(CreateIY8),
					new CreateMethod(CreateL1CO),
					new CreateMethod(CreateL2CO),
					new CreateMethod(CreateL1G),
					new CreateMethod(CreateL1G1),
					new CreateMethod(CreateL1G2),
					new CreateMethod(CreateL1G3),
					new CreateMethod(CreateL1G4),
					new CreateMethod(CreateL1G5),
					new CreateMethod(CreateL1G6),
					new CreateMethod(CreateL1G7),
					new CreateMethod(CreateL1G8),
					new CreateMethod(CreateL2G),
					new CreateMethod(CreateL2G1),
					new CreateMethod(CreateL2G2),
					new CreateMethod(CreateL2G3),
					new CreateMethod(CreateL2G4),
					new CreateMethod(CreateL2G5),
					new CreateMethod(CreateL2G6),
					new CreateMethod(CreateL2G7),
					new CreateMethod(CreateL2G8),
					new CreateMethod(CreateL1X),
					new CreateMethod(CreateL1Y),
					new CreateMethod(CreateL1Y1),
					new CreateMethod(CreateL1Y2),
					new CreateMethod(CreateL1Y3),
					new CreateMethod(CreateL1Y4),
					new CreateMethod(CreateL1Y5),
					new CreateMethod(CreateL1Y6),
					new CreateMethod(CreateL1Y7),
					new CreateMethod(CreateL1Y8),
					new CreateMethod(CreateL2X),
					new CreateMethod(CreateL2Y),
					new CreateMethod(CreateL2Y1),
					new CreateMethod(CreateL2Y2),
					new CreateMethod(CreateL2Y3),
					new CreateMethod(CreateL2Y4),
					new CreateMethod(CreateL2Y5),
					new CreateMethod(CreateL2Y6),
					new CreateMethod(CreateL2Y7),
					new CreateMethod(CreateL2Y8),
					new CreateMethod(CreateCX),
					new CreateMethod(CreateCY),
					new CreateMethod(CreateCY1),
					new CreateMethod(CreateCY2),
					new CreateMethod(CreateCY3),
					new CreateMethod(CreateCY4),
					new CreateMethod(CreateCY5),
					new CreateMethod(CreateCY6),
					new CreateMethod(CreateCY7),
					new CreateMethod(CreateCY8)
			};
		}

		public static Function CreateMI(IAnalysisSuite suite)
		{
			// Each call builds a new ReadoutMI around the given suite, so functions built for
			// different suites share no readout object.
			return new Function(MI_LABEL, new ReadoutMI(suite));
		}

		public static Function CreateMX(IAnalysisSuite suite)
		{
			return new Function(MX_LABEL, new ReadoutMX(suite));
		}

		public static Function CreateMY(IAnalysisSuite suite)
		{
			// Uses the ReadoutMYn constructor without an index, in contrast to the numbered MY
			// variants below.
			return new Function(MY_LABEL, new ReadoutMYn(suite));
		}

		public static Function CreateMY1(IAnalysisSuite suite)
		{
			// Suffix 1 maps to index 0; each following variant raises both by one, up to "@MY8"
			// with index 7.
			return new Function(MY1_LABEL, new ReadoutMYn(suite, 0));
		}

		public static Function CreateMY2(IAnalysisSuite suite)
		{
			return new Function(MY2_LABEL, new ReadoutMYn(suite, 1));
		}

		public static Function CreateMY3(IAnalysisSuite suite)
		{
			return new Function(MY3_LABEL, new ReadoutMYn(suite, 2));
		}

		public static Function CreateMY4(IAnalysisSuite suite)
		{
			return new Function(MY4_LABEL, new ReadoutMYn(suite, 3));
		}

		public static Function CreateMY5(IAnalysisSuite suite)
		{
			return new Function(MY5_LABEL, new ReadoutMYn(suite, 4));
		}

		public static Function CreateMY6(IAnalysisSuite suite)
		{
			return new Function(MY6_LABEL, new ReadoutMYn(suite, 5));
		}

		public static Function CreateMY7(IAnalysisSuite suite)
		{
			return new Function(MY7_LABEL, new ReadoutMYn(suite, 6));
		}

		public static Function CreateMY8(IAnalysisSuite suite)
		{
			return new Function(MY8_LABEL, new ReadoutMYn(suite, 7));
		}

		public static Function CreateIX(IAnalysisSuite suite)
		{
			// Like MX, the IX readout takes only the suite and has no numbered variants.
			return new Function(IX_LABEL, new ReadoutIX(suite));
		}

		public static Function CreateIY(IAnalysisSuite suite)
		{
			// The unsuffixed IY label uses the ReadoutIYn overload without an index.
			return new Function(IY_LABEL, new ReadoutIYn(suite));
		}

		public static Function CreateIY1(IAnalysisSuite suite)
		{
			// Index is the label suffix minus one, so "@IY1" passes 0.
			return new Function(IY1_LABEL, new ReadoutIYn(suite, 0));
		}

		public static Function CreateIY2(IAnalysisSuite suite)
		{
			return new Function(IY2_LABEL, new ReadoutIYn(suite, 1));
		}

		public static Function CreateIY3(IAnalysisSuite suite)
		{
			return new Function(IY3_LABEL, new ReadoutIYn(suite, 2));
		}

		public static Function CreateIY4(IAnalysisSuite suite)
		{
			return new Function(IY4_LABEL, new ReadoutIYn(suite, 3));
		}

		public static Function CreateIY5(IAnalysisSuite suite)
		{
			return new Function(IY5_LABEL, new ReadoutIYn(suite, 4));
		}

		public static Function CreateIY6(IAnalysisSuite suite)
		{
			return new Function(IY6_LABEL, new ReadoutIYn(suite, 5));
		}

		public static Function CreateIY7(IAnalysisSuite suite)
		{
			return new Function(IY7_LABEL, new ReadoutIYn(suite, 6));
		}

		public static Function CreateIY8(IAnalysisSuite suite)
		{
			return new Function(IY8_LABEL, new ReadoutIYn(suite, 7));
		}

		public static Function CreateL1CO(IAnalysisSuite suite)
		{
			// ReadoutLmCO receives 0 for the "L1" prefix; CreateL2CO passes 1.
			return new Function(L1CO_LABEL, new ReadoutLmCO(suite, 0));
		}

		public static Function CreateL2CO(IAnalysisSuite suite)
		{
			return new Function(L2CO_LABEL, new ReadoutLmCO(suite, 1));
		}

		public static Function CreateL1G(IAnalysisSuite suite)
		{
			// Passes only the prefix index 0, leaving out the second index that the numbered L1G
			// variants supply.
			return new Function(L1G_LABEL, new ReadoutLmGn(suite, 0));
		}

		public static Function CreateL1G1(IAnalysisSuite suite)
		{
			// The first index 0 comes from the "L1" prefix and the second from the suffix minus
			// one, so "@L1G1" is (0, 0).
			return new Function(L1G1_LABEL, new ReadoutLmGn(suite, 0, 0));
		}

		public static Function CreateL1G2(IAnalysisSuite suite)
		{
			return new Function(L1G2_LABEL, new ReadoutLmGn(suite, 0, 1));
		}

		public static Function CreateL1G3(IAnalysisSuite suite)
		{
			return new Function(L1G3_LABEL, new ReadoutLmGn(suite, 0, 2));
		}

		public static Function CreateL1G4(IAnalysisSuite suite)
		{
			return new Function(L1G4_LABEL, new ReadoutLmGn(suite, 0, 3));
		}

		public static Function CreateL1G5(IAnalysisSuite suite)
		{
			return new Function(L1G5_LABEL, new ReadoutLmGn(suite, 0, 4));
		}

		public static Function CreateL1G6(IAnalysisSuite suite)
		{
			return new Function(L1G6_LABEL, new ReadoutLmGn(suite, 0, 5));
		}

		public static Function CreateL1G7(IAnalysisSuite suite)
		{
			return new Function(L1G7_LABEL, new ReadoutLmGn(suite, 0, 6));
		}

		public static Function CreateL1G8(IAnalysisSuite suite)
		{
			return new Function(L1G8_LABEL, new ReadoutLmGn(suite, 0, 7));
		}

		public static Function CreateL2G(IAnalysisSuite suite)
		{
			// Unsuffixed form for the L2 prefix, built with ReadoutLmGn(suite, 1) and no second
			// index.
			return new Function(L2G_LABEL, new ReadoutLmGn(suite, 1));
		}

		public static Function CreateL2G1(IAnalysisSuite suite)
		{
			// First index 1 for the L2 prefix and second index 0 for suffix 1.
			return new Function(L2G1_LABEL, new ReadoutLmGn(suite, 1, 0));
		}

		public static Function CreateL2G2(IAnalysisSuite suite)
		{
			return new Function(L2G2_LABEL, new ReadoutLmGn(suite, 1, 1));
		}

		public static Function CreateL2G3(IAnalysisSuite suite)
		{
			return new Function(L2G3_LABEL, new ReadoutLmGn(suite, 1, 2));
		}

		public static Function CreateL2G4(IAnalysisSuite suite)
		{
			return new Function(L2G4_LABEL, new ReadoutLmGn(suite, 1, 3));
		}

		public static Function CreateL2G5(IAnalysisSuite suite)
		{
			return new Function(L2G5_LABEL, new ReadoutLmGn(suite, 1, 4));
		}

		public static Function CreateL2G6(IAnalysisSuite suite)
		{
			return new Function(L2G6_LABEL, new ReadoutLmGn(suite, 1, 5));
		}

		public static Function CreateL2G7(IAnalysisSuite suite)
		{
			return new Function(L2G7_LABEL, new ReadoutLmGn(suite, 1, 6));
		}

		public static Function CreateL2G8(IAnalysisSuite suite)
		{
			return new Function(L2G8_LABEL, new ReadoutLmGn(suite, 1, 7));
		}

		public static Function CreateL1X(IAnalysisSuite suite)
		{
			// ReadoutLmX takes the prefix index alone, 0 here and 1 in CreateL2X, and has no
			// numbered variants.
			return new Function(L1X_LABEL, new ReadoutLmX(suite, 0));
		}

		public static Function CreateL1Y(IAnalysisSuite suite)
		{
			// Prefix index only; the numbered L1Y variants add a second zero-based index.
			return new Function(L1Y_LABEL, new ReadoutLmYn(suite, 0));
		}

		public static Function CreateL1Y1(IAnalysisSuite suite)
		{
			// "@L1Y1" becomes (0, 0) and "@L1Y8" becomes (0, 7) under the same two-index rule as
			// the G labels.
			return new Function(L1Y1_LABEL, new ReadoutLmYn(suite, 0, 0));
		}

		public static Function CreateL1Y2(IAnalysisSuite suite)
		{
			return new Function(L1Y2_LABEL, new ReadoutLmYn(suite, 0, 1));
		}

		public static Function CreateL1Y3(IAnalysisSuite suite)
		{
			return new Function(L1Y3_LABEL, new ReadoutLmYn(suite, 0, 2));
		}

		public static Function CreateL1Y4(IAnalysisSuite suite)
		{
			return new Function(L1Y4_LABEL, new ReadoutLmYn(suite, 0, 3));
		}

		public static Function CreateL1Y5(IAnalysisSuite suite)
		{
			return new Function(L1Y5_LABEL, new ReadoutLmYn(suite, 0, 4));
		}

		public static Function CreateL1Y6(IAnalysisSuite suite)
		{
			return new Function(L1Y6_LABEL, new ReadoutLmYn(suite, 0, 5));
		}

		public static Function CreateL1Y7(IAnalysisSuite suite)
		{
			return new Function(L1Y7_LABEL, new ReadoutLmYn(suite, 0, 6));
		}

		public static Function CreateL1Y8(IAnalysisSuite suite)
		{
			return new Function(L1Y8_LABEL, new ReadoutLmYn(suite, 0, 7));
		}

		public static Function CreateL2X(IAnalysisSuite suite)
		{
			return new Function(L2X_LABEL, new ReadoutLmX(suite, 1));
		}

		public static Function CreateL2Y(IAnalysisSuite suite)
		{
			// Unsuffixed L2Y, built with prefix index 1 and no second index.
			return new Function(L2Y_LABEL, new ReadoutLmYn(suite, 1));
		}

		public static Function CreateL2Y1(IAnalysisSuite suite)
		{
			// First index 1 from the L2 prefix, second index 0 from suffix 1.
			return new Function(L2Y1_LABEL, new ReadoutLmYn(suite, 1, 0));
		}

		public static Function CreateL2Y2(IAnalysisSuite suite)
		{
			return new Function(L2Y2_LABEL, new ReadoutLmYn(suite, 1, 1));
		}

		public static Function CreateL2Y3(IAnalysisSuite suite)
		{
			return new Function(L2Y3_LABEL, new ReadoutLmYn(suite, 1, 2));
		}

		public static Function CreateL2Y4(IAnalysisSuite suite)
		{
			return new Function(L2Y4_LABEL, new ReadoutLmYn(suite, 1, 3));
		}

		public static Function CreateL2Y5(IAnalysisSuite suite)
		{
			return new Function(L2Y5_LABEL, new ReadoutLmYn(suite, 1, 4));
		}

		public static Function CreateL2Y6(IAnalysisSuite suite)
		{
			return new Function(L2Y6_LABEL, new ReadoutLmYn(suite, 1, 5));
		}

		public static Function CreateL2Y7(IAnalysisSuite suite)
		{
			return new Function(L2Y7_LABEL, new ReadoutLmYn(suite, 1, 6));
		}

		public static Function CreateL2Y8(IAnalysisSuite suite)
		{
			return new Function(L2Y8_LABEL, new ReadoutLmYn(suite, 1, 7));
		}

		public static Function CreateCX(IAnalysisSuite suite)
		{
			// CX has a single suite-only readout, like MX and IX.
			return new Function(CX_LABEL, new ReadoutCX(suite));
		}

		public static Function CreateCY(IAnalysisSuite suite)
		{
			// Unsuffixed CY uses the ReadoutCYn constructor without an index.
			return new Function(CY_LABEL, new ReadoutCYn(suite));
		}

		public static Function CreateCY1(IAnalysisSuite suite)
		{
			return new Function(CY1_LABEL, new ReadoutCYn(suite, 0));
		}

		public static Function CreateCY2(IAnalysisSuite suite)
		{
			return new Function(CY2_LABEL, new ReadoutCYn(suite, 1));
		}

		public static Function CreateCY3(IAnalysisSuite suite)
		{
			return new Function(CY3_LABEL, new ReadoutCYn(suite, 2));
		}

		public static Function CreateCY4(IAnalysisSuite suite)
		{
			return new Function(CY4_LABEL, new ReadoutCYn(suite, 3));
		}

		public static Function CreateCY5(IAnalysisSuite suite)
		{
			return new Function(CY5_LABEL, new ReadoutCYn(suite, 4));
		}

		public static Function CreateCY6(IAnalysisSuite suite)
		{
			return new Function(CY6_LABEL, new ReadoutCYn(suite, 5));
		}

		public static Function CreateCY7(IAnalysisSuite suite)
		{
			return new Function(CY7_LABEL, new ReadoutCYn(suite, 6));
		}

		public static Function CreateCY8(IAnalysisSuite suite)
		{
			// Last entry in the creators array, so this function ends up at position 70 of the
			// array returned by CreateAllFunctionSet.
			return new Function(CY8_LABEL, new ReadoutCYn(suite, 7));
		}

		/// <summary>
		/// Returns a new array with one function per registered creator, 71 in all, built fresh on
		/// each call; every function in it is bound to the same suite reference.
		/// </summary>
		public static Function[] CreateAllFunctionSet(IAnalysisSuite suite)
		{
			// Sized from creators.Length rather than a fixed count, so the result stays the same
			// size as the registration list.
			Function[] functions = new Function[creators.Length];
			for(int i=0;i<creators.Length;i++)
			{
				// Calls the i-th delegate, so position i of the result matches position i in the
				// list built by the static constructor.
				functions[i] = creators[i](suite);
			}
			// Callers receive a new array and new readout objects on each call; nothing is cached
			// between calls.
			return functions;
		}
	}
}
