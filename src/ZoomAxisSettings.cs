/*
 * Holds an axis zoom state as a value type: a qualified range plus a scale descriptor.
 */
using System;
using Agilent.B1500.DataModels;
using Agilent.B1500.Analysis.Methods.ServiceInterface;

namespace Agilent.B1500.Analysis.Methods
{
	using QualifiedDoubleRange = Agilent.B1500.DataModels.QualifiedDoubleRange;

	public struct ZoomAxisSettings
	{
		public QualifiedDoubleRange Range;
		public ScaleDescriptorBase Scale;
	}
}
