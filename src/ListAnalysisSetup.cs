/*
 * Holds an ordered list of datum descriptors chosen for list analysis and checks them against the
 * descriptor set of an assigned VectorDataAnalyzer. SetValues keeps only the choices that the
 * analyzer knows, so Assign must come before it. Until Assign is called, SetValues changes nothing
 * and SinkDescriptors reports an empty set. The list goes to and from XML through DescriptorsIO.
 * Pack and Unpack write and read it through a parameter pack, where each entry is a name and a
 * unit stored under one shared index.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

using Agilent.B1500.Analysis.Methods.ServiceInterface;
using Agilent.B1500.DataModels;
using Agilent.B1500.Transport;
using Agilent.B1500.InterOpModels;

namespace Agilent.B1500.Analysis.Methods
{
	[XmlRoot("ListAnalysisSetup", Namespace = "Agilent.B1500.Analysis.Methods")]
	public class ListAnalysisSetup : AutoMarshalByRefObject, IListAnalysisSetup 
	{
		private ArrayList descriptors;
		private VectorDataAnalyzer vector;

		public ListAnalysisSetup()
		{
			this.descriptors = new ArrayList();
			this.vector = null;
		}

		/// <summary>
		/// Copies the list into a new ArrayList, so adding to or clearing the clone leaves the
		/// original alone. The descriptor objects and the analyzer are still shared by reference.
		/// </summary>
		protected ListAnalysisSetup(ListAnalysisSetup org)
		{
			this.descriptors = new ArrayList(org.descriptors);
			this.vector = org.vector;
		}

		public object Clone()
		{
			return new ListAnalysisSetup(this);
		}

		public void Assign(VectorDataAnalyzer argVector)
		{
			Throw.ForNull(argVector);
			this.vector = argVector;
		}

		public int Add(DatumDescriptor datum)
		{
			return this.descriptors.Add(datum);
		}

		public void Clear()
		{
			this.descriptors.Clear();
		}

		/// <summary>
		/// Rebuilds the list in the order of values. For each value, it adds a new DatumDescriptor
		/// copied from the analyzer's own matching entry and drops any value the analyzer does not
		/// contain. For example, values {A, X, B} against an analyzer holding {A, B} give {A, B}.
		/// </summary>
		void IListAnalysisSetup.SetValues(IDatumDescriptor[] values)
		{
			Throw.ForNull(values);
			if (this.vector != null)
			{ 
				IDatumDescriptorSet targets = this.vector.GetDescriptors();
				this.descriptors.Clear();
				for (int i=0; i<values.Length; i++)
				{
					int index = targets.IndexOf(values[i]);
					if (0<=index)
					{
						this.Add(new DatumDescriptor(targets[index]));
					}
				}
			}
		}

		[XmlIgnore]
		public IDatumDescriptor[] Descriptors
		{
			get
			{
				return (IDatumDescriptor[])this.descriptors.ToArray(typeof(IDatumDescriptor));
			}
		}
		
		[XmlArrayItem(typeof(DatumDescriptor))]
		public DatumDescriptor[] DescriptorsIO
		{
			get
			{
				return (DatumDescriptor[])this.descriptors.ToArray(typeof(DatumDescriptor));
			}
			set
			{
				this.descriptors = new System.Collections.ArrayList(value);
			}
		}

		[XmlIgnore]
		IDatumDescriptorSet IListAnalysisSetup.SinkDescriptors
		{ 
			get
			{
				if (this.vector == null)
				{
					return new DatumDescriptorSet();
				}
				return this.vector.GetDescriptors();
			}
		}
		
		/// <summary>
		/// Compares element by element, in order, with Equals, so the same descriptors in another
		/// order are not equivalent.
		/// </summary>
		public bool IsEquivalentDescriptors(IListAnalysisSetup target)
		{
			if (target == null)
			{
				return false;
			}
			IDatumDescriptor[] targetDescriptors = target.Descriptors;
			if (this.descriptors.Count != targetDescriptors.Length)
			{
				return false;
			}
			for (int i=0; i<this.descriptors.Count; i++)
			{
				if (!this.descriptors[i].Equals(targetDescriptors[i]))
				{
					return false;
				}
			}
			return true;
		}
		public void Pack(IParameterPack package, AnalysisSuiteTransportTraits.IList traits)
		{
			if (package == null)
			{
				throw new ArgumentNullException();
			}
			// Writes the name and unit text under the same index i so that Unpack can pair them
			// again.
			for (int i=0; i<this.descriptors.Count; i++)
			{
				package.AddParameter(traits.Datum.Name, i, this.Descriptors[i].Name);
				package.AddParameter(traits.Datum.Unit, i, this.Descriptors[i].Unit.ToString());
			}
		}

		public void Unpack(IParameterPack package, AnalysisSuiteTransportTraits.IList traits)
		{
			if (package == null)
			{
				throw new ArgumentNullException();
			}
			// Finds the positions of every name parameter. Each parameter's own Index then selects
			// the unit stored beside it.
			int[] indices = package.Parameters.IndicesOf(traits.Datum.Name);
			this.descriptors.Clear();
			for (int i=0; i<indices.Length; i++)
			{
				int index = package.Parameters[indices[i]].Index;
				DatumDescriptor newItem = null;
				Parameter param;
				param = package.Parameters[traits.Datum.Name, index];
				if (param != null)
				{
					string name = string.Empty;
					param.GetValue(ref name);
					// An empty or missing name drops the whole entry, and a unit that has no name
					// beside it is ignored.
					if (name.Length > 0)
					{
						newItem = new DatumDescriptor(name);
					}
				}
				param = package.Parameters[traits.Datum.Unit, index];
				if (param != null)
				{
					string unit = string.Empty;
					param.GetValue(ref unit);
					if (newItem != null)
					{
						newItem.UnitString = unit;
					}
				}
				if (newItem != null)
				{
					this.descriptors.Add(newItem);
				}
			}
		}
	}
}
