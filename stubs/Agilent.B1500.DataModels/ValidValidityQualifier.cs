// Stand-in for the maker's Agilent.B1500.DataModels assembly: marks a value as valid.
namespace Agilent.B1500.DataModels
{
	public class ValidValidityQualifier : ValidityQualifier
	{
		public override bool Valid
		{
			get { return true; }
		}
	}
}
