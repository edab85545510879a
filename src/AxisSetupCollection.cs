using System;
using System.Collections;
using System.Xml.Serialization;

using Agilent.B1500.DataModels;
using Agilent.B1500.InterOpModels;
using IAxisSetup = Agilent.B1500.Analysis.Methods.ServiceInterface.IAxisSetup;
using IAxisSetupCollection = Agilent.B1500.Analysis.Methods.ServiceInterface.IAxisSetupCollection;

namespace Agilent.B1500.Analysis.Methods
{
	/// <remarks>
	/// Although this class is exposed as a public class and has a public default ctor, it is intended to be used only the product modules in headless.
	/// So the public ctor is used only when it is needed to instantiate this object in the product modules by the reflection mechanism.
	/// You never have to instantiate this class directly in product modules and let users instantiate it.
	/// To use this class, you should instantiate from ISystemConfigurator interface.
	/// </remarks>
	[XmlRoot("AxisSetupCollection", Namespace = "Agilent.B1500.Test.Methods")]
	public class AxisSetupCollection: AutoMarshalByRefObject, Agilent.B1500.Analysis.Methods.ServiceInterface.IAxisSetupCollection
	{
		private ArrayList items;
		private IDatumDescriptorSet descriptors;

        /// <summary>
        /// Starting the delegate with a no-op handler keeps countChanged non-null even after every
        /// subscriber is removed, so OnCountChanged can invoke it without a null check.
        /// </summary>
        private System.EventHandler countChanged = new EventHandler(Fallback);

		/// <summary>
		/// raised the count of the container has changed with Add, Insert, Remove, RemoveAt and Clear mehtod
		/// </summary>
        public event System.EventHandler CountChanged {
            add { countChanged += value; } 
            remove { countChanged -= value; }
        }
        private static void Fallback(object sender, EventArgs e)
        {
        }

		/// <summary>
		/// The default ctor
		/// </summary>
		public AxisSetupCollection()
		{
			items = new ArrayList();
			descriptors = new DatumDescriptorSet();
		}

		/// <summary>
		/// The copy ctor
		/// </summary>
		/// <param name="org">the object whose copy is to be created</param>
		protected AxisSetupCollection(AxisSetupCollection org)
		{
			items = new ArrayList();
			for (int i=0; i<org.Count; i++)
			{
				// Each element is cloned, so the copy and the original never share AxisSetup
				// instances.
				items.Add(org[i].Clone());
			}
			// The descriptor set is shared by reference, not copied; changes to it are seen by
			// both collections.
			descriptors = org.descriptors;
		}

		/// <summary>
		/// Creates a copy of this collection
		/// </summary>
		/// <returns></returns>
		public object Clone()
		{
			return new AxisSetupCollection(this);
		}

		/// <summary>
		/// To set the descriptors to which the indexes of the specified indexers will correspond.  
		/// If you do not do it, the object will have only one IAxisSetup at the index zero with an empty descriptor.  
		/// By calling this method first you can add axes based on the descriptors.  
		/// Note that the descriptors given are stored only as reference.  
		/// </summary>
		/// <param name="argDescriptors">
		/// the descriptors to be stored.  If null is given, the object will have only one IAxisSetup at the index zero with an empty descriptor.
		/// </param>
		public void SetDescriptors(IDatumDescriptorSet argDescriptors)
		{
			// Null is replaced by an empty set, so descriptors is never null and SetValues can
			// call IndexOf on it.
			descriptors = (argDescriptors != null)? argDescriptors : new DatumDescriptorSet();
		}

		#region IAxisSetupCollection Members

		/// <summary>
		/// Provides an accessor to the element.
		/// </summary>
		/// <param name="index">the index of the element</param>
		[XmlIgnore]
		IAxisSetup IAxisSetupCollection.this[int index]
		{
			get	{ return this[index]; }
		}

		/// <summary>
		/// Provides an accessor to the element.
		/// </summary>
		/// <param name="index">the index of the element</param>
		[XmlIgnore]
		public AxisSetup this[int index]
		{
			get	{ return (AxisSetup)items[index]; }
		}

		/// <summary>
		/// Provides the number of the elements
		/// </summary>
		[XmlIgnore]
		public int Count
		{
			get	{ return items.Count; }
		}

		/// <summary>
		/// Provides an accessor to the Items to serialize
		/// DON NOT USE THIS PROPERTY to provide any elements.  Use the Add method instead.  This is what this property is for.
		/// </summary>
		[XmlArrayItem(typeof(AxisSetup))]
		public AxisSetup[] Items
		{
			// The getter returns a new array on each call, so changing that array does not change
			// the collection. The setter replaces all items and does not raise CountChanged; a
			// null value just clears the collection.
			get	{ return (AxisSetup[])items.ToArray(typeof(AxisSetup)); }
			set 
			{ 
				items.Clear();
				if (value != null)
				{
					items.AddRange(value);
				}
			}
		}

		public int Add(AxisSetup item)
		{
			int ret = items.Add(item);
            OnCountChanged();
			return ret;
		}

		public void Insert(int index, AxisSetup item)
		{
			items.Insert(index, item);
            OnCountChanged();
		}

		public void Remove(IAxisSetup item)
		{
			// CountChanged is raised even when the item was not in the collection.
			items.Remove(item);
            OnCountChanged();
		}

		public void RemoveAt(int index)
		{
			items.RemoveAt(index);
            OnCountChanged();
		}

		public int Move(IAxisSetup item, int step)
		{
			// An item that is not found gives -1 and throws. The target index must lie in
			// 0..Count-1; for example, with Count 3 and the item at 0, step 2 is allowed and step
			// 3 throws.
			int index = IndexOf(item);
			int nextindex = index+step;
			if (index < 0 || nextindex < 0 || nextindex >= Count)
			{
				throw new ArgumentException();
			}

			// Removing first and then inserting at nextindex leaves the item at nextindex in the
			// final order. Count does not change, so no event is raised.
			items.RemoveAt(index);
			items.Insert(nextindex, item);
			return nextindex;
		}

		public void Clear()
		{
			items.Clear();
            OnCountChanged();
		}

		public bool Contains(IAxisSetup item)
		{
			return Convert.ToBoolean(0 <= IndexOf(item));
		}

		public int IndexOf(IAxisSetup item)
		{
			return items.IndexOf(item);
		}

		#endregion

		Array IAxisSetupCollection.ToArray()
		{
			return items.ToArray(typeof(IAxisSetup));
		}

		public void SetValues(IAxisSetup[] values)
		{
			if (values == null)
			{
				throw new System.ArgumentNullException();
			}

			// Every value is verified before items is cleared, so if Verify throws, the collection
			// is left unchanged.
			foreach (IAxisSetup axis in values)
			{
				axis.Verify();
				axis.ConformRange();
			}

            int tmpCount = this.items.Count;
			items.Clear();
            for (int i = 0; i < values.Length; i++)
            {
                // Values whose Descriptor is not in the stored descriptor set are dropped without
                // notice.
                int index = descriptors.IndexOf(values[i].Descriptor);
                if (index >= 0)
                {
                    // The caller's object is never stored; its values are copied into a new
                    // AxisSetup.
                    AxisSetup axis = new AxisSetup();
                    axis.SetValues(values[i]);
                    items.Add(axis);
                }
            }
            // The event is raised only if the count changed; replacing three axes with three
            // others raises nothing.
            if (tmpCount != items.Count)
            {
                OnCountChanged();
            }
		}

		public bool CoerceScale(IAxisSetup[] values, bool byData)
		{
			if (values == null)
			{
				// A null argument returns false, whereas SetValues throws on null.
				return false;
			}

			bool ret = true;
			// Only the first min(Count, values.Length) pairs are coerced and the rest are ignored.
			// If nothing is coerced, the result is true.
			int length = Math.Min(Count, values.Length);
			for (int i = 0; i < length; i++)
			{
				AxisSetup item = items[i] as AxisSetup;
				if (item != null)
				{
					// The non-short-circuit &= still coerces every item after a failure, and the
					// result is true only if all of them succeeded.
					ret &= item.CoerceScale(values[i], byData);
				}
			}

			return ret;
		}
		protected void OnCountChanged()
		{
			this.countChanged(this, EventArgs.Empty);
		}
	}
}
