/*
 * Declares the contract for an object whose DatumDescriptor can be read and replaced.
 */
using Agilent.B1500.DataModels;
using Agilent.B1500.Nls.Messages;
using Agilent.B1500.Nls.Messages.Text;
using Agilent.B1500.Nls;

namespace Agilent.B1500.Analysis.Methods
{
	public interface IAxisNameSetup
	{
		DatumDescriptor Descriptor {get;set;}
	}
}
