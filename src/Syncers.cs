/*
 * Keeps a group of axis setups in step: reads come from the group's first axis and writes go to
 * every axis, so all of them share one scale type, alias and range. AxisScaleSyncerSet maps group
 * names to such syncers, keeping the first syncer added under each name. Both classes ignore
 * duplicate adds instead of throwing.
 */
using System;
using Agilent.B1500.Analysis.Methods.ServiceInterface;
using Agilent.B1500.DataModels;

namespace Agilent.B1500.Analysis.Methods
{
	public class AxisScaleSyncer : IAxisScaleSetup
	{
		/// <summary>
		/// Insertion order matters, since element 0 is the source for every read.
		/// </summary>
		private System.Collections.ArrayList axes;
		public AxisScaleSyncer(AxisSetup axis)
		{
			Throw.ForNull(axis);
			this.axes = new System.Collections.ArrayList(new AxisSetup[] { axis });
		}
		/// <summary>
		/// This explicit version works through the AxisSetup members, while the public ScaleType
		/// below goes through IAxisSetup.
		/// </summary>
		ScaleDescriptorBase IAxisScaleSetup.ScaleType
		{
			get
			{
				// An empty group, for example after every axis is removed, reads as null instead
				// of throwing.
				return (this.axes.Count > 0)
					? ((AxisSetup)this.axes[0]).ScaleType
					: null ;
			}
			set
			{
				// The same value is written to each axis in the list.
				foreach (AxisSetup axis in this.axes) {
					axis.ScaleType = value;
				}
			}
		}
		public ScaleDescriptorBase ScaleType
		{
			get
			{
				return (this.axes.Count > 0)
					? ((IAxisSetup)this.axes[0]).ScaleType
					: null;
			}
			set
			{
				foreach (IAxisSetup axis in this.axes) {
					axis.ScaleType = value;
				}
			}
		}
		public string ScaleAlias
		{
			get
			{
				return (this.axes.Count > 0)
					? ((AxisSetup)this.axes[0]).ScaleAlias
					: null;
			}
			set
			{
				foreach (AxisSetup axis in this.axes) {
					axis.ScaleAlias = value;
				}
			}
		}
		QualifiedDoubleRange IAxisScaleSetup.Range
		{
			get
			{
				return (this.axes.Count > 0)
					? ((AxisSetup)this.axes[0]).Range
					: null;
			}
			set
			{
				foreach (AxisSetup axis in this.axes) {
					axis.Range = value;
				}
			}
		}
		public IQualifiedDoubleRange Range
		{
			get
			{
				return (this.axes.Count > 0)
					? ((IAxisSetup)this.axes[0]).Range
					: null;
			}
			set
			{
				foreach (IAxisSetup axis in this.axes) {
					axis.Range = value;
				}
			}
		}
		/// <summary>
		/// Asks each axis in turn to conform its range.
		/// </summary>
		void IAxisScaleSetup.ConformRange()
		{
			foreach (AxisSetup axis in this.axes) {
				axis.ConformRange();
			}
		}
		public void ConformRange()
		{
			foreach (IAxisSetup axis in this.axes) {
				axis.ConformRange();
			}
		}
		/// <summary>
		/// Adding an axis already in the list is silently ignored.
		/// </summary>
		public void Add(AxisSetup axis)
		{
			Throw.ForNull(axis);
			if (this.axes.Contains(axis)) return;
			this.axes.Add(axis);
		}
		/// <summary>
		/// Removing an absent axis does nothing; removing the first one makes the next axis the
		/// read source.
		/// </summary>
		public void Remove(AxisSetup axis)
		{
			this.axes.Remove(axis);
		}
		public int Count
		{
			get
			{
				return this.axes.Count;
			}
		}
	}

	public class AxisScaleSyncerSet
	{
		private System.Collections.Hashtable table;
		public AxisScaleSyncerSet()
		{
			this.table = new System.Collections.Hashtable();
		}
		/// <summary>
		/// A name with no entry returns null rather than throwing.
		/// </summary>
		public AxisScaleSyncer this[string groupName]
		{
			get
			{
				return (AxisScaleSyncer) this.table[groupName];
			}
		}
		/// <summary>
		/// The first syncer added under a name stays in place; a later add with the same name is
		/// ignored.
		/// </summary>
		public void Add(string groupName, AxisScaleSyncer syncer)
		{
			Throw.ForNull(syncer);
			if (this.table.ContainsKey(groupName)) return;
			this.table.Add(groupName, syncer);
		}
		public void Remove(string groupName)
		{
			this.table.Remove(groupName);
		}
		public bool Contains(string groupName)
		{
			return this.table.ContainsKey(groupName);
		}
	}
}
