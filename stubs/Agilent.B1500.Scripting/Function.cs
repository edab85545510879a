// Stand-in for the maker's Agilent.B1500.Scripting assembly: a named script function.
using Agilent.B1500.Scripting.ServiceInterface;

namespace Agilent.B1500.Scripting
{
	public class Function : IdentifiableScriptObject
	{
		private readonly IFunctionImplementation implementation;

		public Function(string label, IFunctionImplementation implementation)
			: base(label)
		{
			this.implementation = implementation;
		}

		public string Label
		{
			get
			{
				return this.Name;
			}
		}

		/// <summary>
		/// Calls the function with the given arguments (null or empty for none).
		/// </summary>
		public ScriptDataType DoTypedEvaluation(ScriptDataType[] args)
		{
			return this.implementation.DoTypedEvaluation(args);
		}
	}
}
