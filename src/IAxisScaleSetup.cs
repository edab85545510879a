/*
 * Declares the contract for an axis scale setup: scale type, alias, qualified range, and a
 * ConformRange operation whose behaviour each implementer defines.
 */
using System;
using Agilent.B1500.Nls;
using Agilent.B1500.Analysis.Methods.ServiceInterface;
using Agilent.B1500.DataModels;

namespace Agilent.B1500.Analysis.Methods
{
	using QualifiedDoubleRange = Agilent.B1500.DataModels.QualifiedDoubleRange;

	public interface IAxisScaleSetup
	{
		ScaleDescriptorBase ScaleType { get;set;}
		string ScaleAlias { get;set;}
		QualifiedDoubleRange Range { get;set;}
		void ConformRange();
	}
}
