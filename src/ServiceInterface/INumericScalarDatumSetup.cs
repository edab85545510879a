using Agilent.B1500.DataModels;

namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// The setup of one scalar datum.
	/// </summary>
	public interface INumericScalarDatumSetup
	{
		IDatumDescriptor Descriptor { get; }

		/// <summary>
		/// Evaluates the datum.
		/// </summary>
		IQualifiedDouble GetData();
	}
}
