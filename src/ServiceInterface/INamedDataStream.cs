using Agilent.B1500.DataModels;

namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// A data stream whose columns are named by datum descriptors.
	/// </summary>
	public interface INamedDataStream : IDataStream
	{
		IDatumDescriptorSet Descriptors { get; }
	}
}
