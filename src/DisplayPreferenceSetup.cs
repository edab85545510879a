/*
 * Holds the saved placement of a display: its location, its size and the rows of tool strip
 * settings, which the XML serializer can store under the DisplayPreferenceSetup root. NaN in
 * location and size, together with an empty row list, marks a setup that has never been set, and
 * IsDefaultSetup tests for exactly that state. Clone and SetValue copy another setup into a fresh
 * or existing instance, and Reset returns to the unset state.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Xml.Serialization;

using Agilent.B1500.Analysis.Methods.ServiceInterface;
using Agilent.B1500.DataModels;
using Agilent.B1500.InterOpModels;

namespace Agilent.B1500.Analysis.Methods
{
	[XmlRoot("DisplayPreferenceSetup", Namespace="Agilent.B1500.Analysis.Methods")]
	public class DisplayPreferenceSetup: AutoMarshalByRefObject, IDisplayPreferenceSetup, System.ICloneable
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public DisplayPreferenceSetup()
			:base()
		{
			// NaN serves as the "not yet set" marker, since no real window coordinate or extent
			// takes that value.
			location =  new PointF(float.NaN, float.NaN);
			size = new SizeF(float.NaN, float.NaN);
			toolStripRows = new List<List<Agilent.B1500.DataModels.ToolStripSetting>>();
		}

		/// <summary>
		/// Copy Constructor
		/// </summary>
		DisplayPreferenceSetup(DisplayPreferenceSetup x)
		{
			location = x.location;
			size = x.size;
			// Only the outer list is new; the inner row lists are the same instances as in x, so
			// editing a row in one setup also changes it in the other.
			toolStripRows = new List<List<Agilent.B1500.DataModels.ToolStripSetting>>(x.toolStripRows);
		}

		public object Clone()
		{
			return new DisplayPreferenceSetup(this);
		}

		public void Reset()
		{
			// initlize locaiton and size
			location =  new PointF(float.NaN, float.NaN);
			size = new SizeF(float.NaN, float.NaN);
			// Clear empties the existing list instance rather than replacing it, so any caller
			// holding the list from ToolStripRows also sees it emptied.
			toolStripRows.Clear();
		}

		public void SetValue(DisplayPreferenceSetup x)
		{
			location = x.location;
			size = x.size;
			toolStripRows = new List<List<Agilent.B1500.DataModels.ToolStripSetting>>(x.toolStripRows);
		}

		PointF location;
		/// <summary>
		/// Display location
		/// </summary>
		public PointF Location
		{
			get { return this.location; }
			set { this.location = value; }
		}

		SizeF size;
		/// <summary>
		/// Displya size
		/// </summary>
		public SizeF Size
		{
			get { return this.size; }
			set { this.size = value; }
		}

		List<List<Agilent.B1500.DataModels.ToolStripSetting>> toolStripRows;
		/// <summary>
		/// Property to get/set ToolStripRows
		/// </summary>
		public List<List<Agilent.B1500.DataModels.ToolStripSetting>> ToolStripRows
		{
			get { return this.toolStripRows; }
			set { this.toolStripRows = value; }
		}

		public void SetToolStripRows( List<List<Agilent.B1500.DataModels.ToolStripSetting>> rows )
		{
			this.toolStripRows = new List<List<Agilent.B1500.DataModels.ToolStripSetting>>( rows );
		}

		/// <summary>
		/// gets whether this setup still holds its default values
		/// </summary>
		public bool IsDefaultSetup 
		{
			get
			{
				// float.IsNaN is required here because NaN never compares equal to itself, so
				// testing location.X == float.NaN would always be false.
				if (float.IsNaN(this.location.X) &&  float.IsNaN(this.location.Y) && float.IsNaN(this.size.Height) && float.IsNaN(this.size.Width) && this.toolStripRows.Count == 0 )
					return true;
				else
					return false;
			}
		}
	}
}
