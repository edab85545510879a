namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// The Data Display Control plug-in.
	/// </summary>
	public interface IOperationControlPlugin
	{
	}
}
