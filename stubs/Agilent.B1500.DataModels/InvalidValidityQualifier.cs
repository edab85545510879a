// Stand-in for the maker's Agilent.B1500.DataModels assembly: marks a value as invalid.
namespace Agilent.B1500.DataModels
{
	public class InvalidValidityQualifier : ValidityQualifier
	{
		public override bool Valid
		{
			get { return false; }
		}
	}
}
