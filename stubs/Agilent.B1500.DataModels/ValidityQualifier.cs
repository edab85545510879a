// Stand-in for the maker's Agilent.B1500.DataModels assembly: the validity of a qualified value.
namespace Agilent.B1500.DataModels
{
	/// <summary>
	/// Validity of a qualified value; the plain qualifier means a valid (unqualified) value.
	/// </summary>
	public class ValidityQualifier
	{
		public virtual bool Valid
		{
			get { return true; }
		}
	}
}
