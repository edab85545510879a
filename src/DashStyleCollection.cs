using System;
using System.Collections;
using Agilent.B1500.Analysis.Methods.ServiceInterface;
using Agilent.B1500.InterOpModels;
using IDashStyleCollection = Agilent.B1500.Analysis.Methods.ServiceInterface.IDashStyleCollection;

namespace Agilent.B1500.Analysis.Methods
{
	/// <remarks>
	/// Although this class is exposed as a public class and has a public default ctor, it is intended to be used in product modules in headless.
	/// So the public ctor is used only when it is needed to instantiate this object in the product modules by the reflection mechanism.
	/// You never have to instantiate this class directly in product modules and let users instantiate it.
	/// To use this class, you should instantiate from ISystemConfigurator interface.
	/// </remarks>
	public class DashStyleCollection: AutoMarshalByRefObject, IDashStyleCollection
	{
		/// <summary>
		/// The collection always holds this many entries; no member adds or removes one.
		/// </summary>
		private const int count = 8;

		private ArrayList items;

		public DashStyleCollection()
		{
			items = new ArrayList();
			for (int i=0; i<count; i++)
			{
				items.Add(DashStyle.Solid);
			}
		}

        /// <summary>
        /// Index of rule to be refered to
        /// </summary>
        public DashStyle this[int index]
        {
            // Valid indexes are 0..7; any other index throws from ArrayList.
            get { return items[index] as DashStyle; }
            set
            {
                // Assigning a value replaces a slot in place, so Count stays at eight.
                Throw.ForNull(value);

                items[index] = value;
            }
        }

        /// <summary>
        /// Number of rules stored in the object
        /// </summary>
        public int Count
        {
            get { return items.Count; }
        }
    }
}
