/*
 * Wraps one AxisSetup and keeps it enrolled in a shared AxisScaleSyncerSet keyed by group name, so
 * that axes in the same group share scale alias, scale type and range. Reads go to the wrapped
 * axis. Scale writes and ConformRange go to the group's syncer when the axis's group is
 * registered, and to the axis itself otherwise. Changing GroupName moves the axis between syncers:
 * it creates a syncer for a new group and drops one that becomes empty. Clones and setups made by
 * CreateSetup share the same syncer set.
 */
using System;

using Agilent.B1500.DataModels;
using Agilent.B1500.InterOpModels;
using IAxisSetup = Agilent.B1500.Analysis.Methods.ServiceInterface.IAxisSetup;
using ScaleDescriptorBase = Agilent.B1500.Analysis.Methods.ServiceInterface.ScaleDescriptorBase;
using INormalizer = Agilent.B1500.Analysis.Methods.ServiceInterface.INormalizer;

using ICloneable = System.ICloneable;

namespace Agilent.B1500.Analysis.Methods
{
	/// <remarks>
	/// Although this class is exposed as a public class and has a public default ctor, it is intended to be used only the product modules in headless.
	/// So the public ctor is used only when it is needed to instantiate this object in the product modules by the reflection mechanism.
	/// You never have to instantiate this class directly in product modules and let users instantiate it.
	/// To use this class, you should instantiate from ISystemConfigurator interface.
	/// </remarks>
	public class AxisSetupManipulation: AutoMarshalByRefObject, IAxisSetup, ICloneable, IAxisNameSetup, IAxisScaleSetup
	{
		/// <summary>
		/// Most reads and all ungrouped writes go to this axis.
		/// </summary>
		private AxisSetup axis;
		/// <summary>
		/// Shared with clones and with setups made by CreateSetup, so group membership is seen by
		/// every wrapper built from this one.
		/// </summary>
		private readonly AxisScaleSyncerSet syncerSet;

		public AxisSetupManipulation(AxisSetup axis, AxisScaleSyncerSet syncerSet)
		{
			Throw.ForNullArgs(axis, syncerSet);

			this.axis = axis;
			this.syncerSet = syncerSet;

			// An axis whose group is AxisSetup.NullGroupName joins no syncer. Otherwise it joins
			// the group's existing syncer, or a new syncer seeded from this axis is created for
			// the group.
			string groupname = axis.GroupName;
			if (!groupname.Equals(AxisSetup.NullGroupName))
			{
				if (syncerSet.Contains(groupname))
				{
					syncerSet[groupname].Add(axis);
				}
				else
				{
					syncerSet.Add(groupname, new AxisScaleSyncer(axis));
				}
			}

			#region workaround to get a specific initial value
			((IAxisSetup)this).RunTimeAutoScale = axis.RunTimeAutoScale;
			#endregion
		}

		/// <summary>
		/// Copy ctor used by Clone: the axis is copied through its Clone, but the syncer set is
		/// shared. The copy joins its group's syncer only if one already exists; unlike the public
		/// ctor, it never creates a syncer.
		/// </summary>
		private AxisSetupManipulation(AxisSetupManipulation org)
		{
			this.axis = (AxisSetup)org.axis.Clone();
			this.syncerSet = org.syncerSet;

			if (syncerSet.Contains(axis.GroupName))
			{
				syncerSet[axis.GroupName].Add(axis);
			}

			#region workaround to get a specific initial value
			((IAxisSetup)this).RunTimeAutoScale = axis.RunTimeAutoScale;
			#endregion
		}

		object ICloneable.Clone()
		{
			return new AxisSetupManipulation(this);
		}

		public AxisSetup AxisSetup
		{
			get { return axis; }
		}

		#region IAxisSetup implementation

		string[] IAxisSetup.GroupNames
		{
			get { return AxisSetup.GroupNames; }
		}

		string IAxisSetup.GroupName
		{
			get	{ return axis.GroupName; }
			set 
			{
				// Leave the old group first; removing the last member drops that syncer, so no
				// empty group stays in the set.
				string old = axis.GroupName;
				if (syncerSet.Contains(old))
				{
					AxisScaleSyncer syncer = syncerSet[old];
					syncer.Remove(axis);
					if (syncer.Count == 0)
					{
						syncerSet.Remove(old);
					}
				}

				// Null is stored as AxisSetup.NullGroupName, and that name leaves the axis
				// ungrouped, so the method returns without joining any syncer.
				string @new = axis.GroupName = (value != null)? value : AxisSetup.NullGroupName;
				if (@new.Equals(AxisSetup.NullGroupName))
				{
					return;
				}

				// Joining an existing group copies the syncer's scale alias, scale type and range
				// onto the axis so it matches its new peers; for a group not yet in the set, a new
				// syncer is seeded from this axis instead.
				if (syncerSet.Contains(@new))
				{
					AxisScaleSyncer syncer = syncerSet[@new];
					syncer.Add(axis);
					axis.ScaleAlias	= syncer.ScaleAlias;
					((IAxisSetup)axis).ScaleType = syncer.ScaleType;
					((IAxisSetup)axis).Range = syncer.Range;
				}
				else
				{
					syncerSet.Add(@new, new AxisScaleSyncer(axis));
				}
			}
		}

		bool IAxisSetup.RunTimeAutoScale
		{
			get { return ((IAxisSetup)axis).RunTimeAutoScale; }
			set { ((IAxisSetup)axis).RunTimeAutoScale = value; }
		}

		IDatumDescriptor IAxisSetup.Descriptor
		{
			get	{ return ((IAxisSetup)axis).Descriptor; }
			set	{ ((IAxisSetup)axis).Descriptor = value; }
		}

		DatumDescriptor IAxisNameSetup.Descriptor
		{
			get { return axis.Descriptor; }
			set 
			{
				// After the descriptor is set, the axis's current scale alias, scale type and
				// range are pushed into its group's syncer, if it has one.
				axis.Descriptor = value;
				if (syncerSet.Contains(axis.GroupName))
				{
					syncerSet[axis.GroupName].ScaleAlias = axis.ScaleAlias;
					syncerSet[axis.GroupName].ScaleType = axis.ScaleType;
					syncerSet[axis.GroupName].Range = axis.Range;
				}
			}
		}

		ScaleDescriptorBase IAxisSetup.ScaleType
		{
			get	{ return ((IAxisSetup)axis).ScaleType; }
			set
			{
				// A grouped axis changes its scale type through the group's syncer rather than on
				// its own; an ungrouped axis is changed directly. The Range and ScaleAlias setters
				// below follow the same rule.
				if (syncerSet.Contains(axis.GroupName))
				{
					syncerSet[axis.GroupName].ScaleType = value;
				}
				else
				{
					((IAxisSetup)axis).ScaleType = value;
				}
			}
		}

		ScaleDescriptorBase IAxisScaleSetup.ScaleType
		{
			get	{ return axis.ScaleType; }
			set
			{
				if (syncerSet.Contains(axis.GroupName))
				{
					((IAxisScaleSetup)syncerSet[axis.GroupName]).ScaleType = value;
				}
				else
				{
					axis.ScaleType = value;
				}
			}
		}

		string IAxisScaleSetup.ScaleAlias
		{
			get { return axis.ScaleAlias; }
			set
			{
				if (syncerSet.Contains(axis.GroupName))
				{
					syncerSet[axis.GroupName].ScaleAlias = value;
				}
				else
				{
					axis.ScaleAlias = value;
				}
			}
		}

		IQualifiedDoubleRange IAxisSetup.Range
		{
			get	{ return ((IAxisSetup)axis).Range; }
			set
			{
				if (syncerSet.Contains(axis.GroupName))
				{
					syncerSet[axis.GroupName].Range = value;
				}
				else
				{
					((IAxisSetup)axis).Range = value;
				}
			}
		}

		QualifiedDoubleRange IAxisScaleSetup.Range
		{
			get { return axis.Range; }
			set
			{
				if (syncerSet.Contains(axis.GroupName))
				{
					((IAxisScaleSetup)syncerSet[axis.GroupName]).Range = value;
				}
				else
				{
					axis.Range = value;
				}
			}
		}

		void IAxisSetup.ConformRange()
		{
			// ConformRange likewise runs on the group's syncer when the axis is grouped.
			if (syncerSet.Contains(axis.GroupName))
			{
				syncerSet[axis.GroupName].ConformRange();
			}
			else
			{
				((IAxisSetup)axis).ConformRange();
			}
		}

		void IAxisScaleSetup.ConformRange()
		{
			if (syncerSet.Contains(axis.GroupName))
			{
				((IAxisScaleSetup)syncerSet[axis.GroupName]).ConformRange();
			}
			else
			{
				axis.ConformRange();
			}
		}

		INormalizer IAxisSetup.Normalizer
		{
			get	{ return ((IAxisSetup)axis).Normalizer; }
		}

		bool IAxisSetup.IsValid()
		{
			return ((IAxisSetup)axis).IsValid();
		}

		void IAxisSetup.Verify()
		{
			((IAxisSetup)axis).Verify();
		}

		Agilent.B1500.Analysis.Methods.ServiceInterface.IPlaneKey IAxisSetup.PlaneKey
		{
			get
			{
				return ((IAxisSetup)axis).PlaneKey;
			}
		}

		IAxisSetup IAxisSetup.CreateSetup()
		{
			// Clones the axis, sets the clone's group name to an empty string and wraps it with
			// the same syncer set; the ctor registers it with a syncer only if that name differs
			// from AxisSetup.NullGroupName.
			AxisSetup clone = (AxisSetup)axis.Clone();
			clone.GroupName = string.Empty;
			return new AxisSetupManipulation(clone, syncerSet);
		}
		#endregion IAxisSetup implementation
	}
}
