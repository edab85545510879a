namespace Agilent.B1500.Analysis.Methods {
	using System;
	using System.Runtime.Remoting;

	using Agilent.B1500.Scripting;
	using Agilent.B1500.Analysis.Methods.ServiceInterface;

	using NumericVector = Agilent.B1500.Scripting.NumericVector;
	using NumericType   = Agilent.B1500.Scripting.NumericType;

	/// <summary>
	/// ScalarDataFunctionImplementation, implementation of the function 'Scalar()' in expressions of ScalarMath or VectorMath. 
	/// </summary>
	public class ScalarDataFunctionImplementation : DataFunctionImplementation
	{
		/// <summary>
		/// Constructor of class ScalarDataFunctionImplementation.
		/// </summary>
		/// <param name="query">AnalysisSuiteQuery</param>
		public ScalarDataFunctionImplementation( AnalysisSuiteQuery query ) : base( query )
		{
		}

		/// <summary>
		/// return the type of the evaluation result
		/// </summary>
		/// <returns>return type</returns>
		protected override Type GetReturnType()
		{
			return typeof( NumericType );
		}

		/// <summary>
		/// return the result of scalar data function with the given scalar name
		/// </summary>
		/// <param name="name">argument of scalar data function, e.g. scalarData->Scalar( "Idss" )</param>
		/// <returns>result with the scalar data of the given name</returns>
		protected override ScriptDataType GetReturnValue( string name )
		{
			NumericType result = this.FindScalar( name );
			// The cast to object makes this a plain reference test, so any == operator that
			// NumericType may define is not called.
			if ( (object) result == null )
			{
				// A missing scalar is reported with its name instead of being passed on as null,
				// so this method never returns null.
				throw new ScalarDataNotFoundException( name );
			}
			return result;
		}
	} // class ScalarDataFunctionImplementation
} // namespace Agilent.B1500.Analysis.Methods
