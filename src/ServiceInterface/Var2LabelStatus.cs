using System;

namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// Where the VAR2 labels of a graph are placed, and whether they are shown.
	/// The default value is <see cref="BesidePlot"/>.
	/// </summary>
	[Serializable]
	public struct Var2LabelStatus
	{
		private const string besidePlotName = "BesidePlot";

		public static readonly Var2LabelStatus BesidePlot = new Var2LabelStatus(besidePlotName);

		private string name;
		private bool visibled;

		/// <summary>
		/// Creates the status of the given placement name, as given by <see cref="ToString"/>.
		/// </summary>
		/// <exception cref="ArgumentException">the name is not a placement name.</exception>
		public Var2LabelStatus(string name)
		{
			if (name != besidePlotName)
			{
				throw new ArgumentException(string.Format("'{0}' is not a VAR2 label placement.", name));
			}
			this.name = name;
			this.visibled = false;
		}

		/// <summary>
		/// Gets or sets whether the labels are shown.
		/// </summary>
		public bool Visibled
		{
			get { return this.visibled; }
			set { this.visibled = value; }
		}

		/// <summary>
		/// Returns the placement name.
		/// </summary>
		public override string ToString()
		{
			return this.name ?? besidePlotName;
		}

		public override bool Equals(object obj)
		{
			if (!(obj is Var2LabelStatus))
			{
				return false;
			}
			Var2LabelStatus other = (Var2LabelStatus)obj;
			return this.ToString() == other.ToString() && this.visibled == other.visibled;
		}

		public override int GetHashCode()
		{
			return this.ToString().GetHashCode() ^ this.visibled.GetHashCode();
		}
	}
}
