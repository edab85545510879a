using Agilent.B1500.DataModels;

namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// The values behind the readout functions: marker (M), intersection (I), lines (L1, L2) and cursor (C).
	/// The methods with an index take a 0-based Y axis index; the others use the active Y axis.
	/// </summary>
	public interface IReadoutFunctionSet
	{
		double GetMI();

		IQualifiedDouble GetMX();

		IQualifiedDouble GetMY();

		IQualifiedDouble GetMYn(int yAxisIndex);

		IQualifiedDouble GetIX();

		IQualifiedDouble GetIY();

		IQualifiedDouble GetIYn(int yAxisIndex);

		double GetL1CO();

		double GetL1G();

		double GetL1Gn(int yAxisIndex);

		double GetL1X();

		double GetL1Y();

		double GetL1Yn(int yAxisIndex);

		double GetL2CO();

		double GetL2G();

		double GetL2Gn(int yAxisIndex);

		double GetL2X();

		double GetL2Y();

		double GetL2Yn(int yAxisIndex);

		IQualifiedDouble GetCX();

		IQualifiedDouble GetCY();

		IQualifiedDouble GetCYn(int yAxisIndex);
	}
}
