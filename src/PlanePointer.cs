/*
 * Serializable pairing of a plane key with that plane's pointer collection. The two-argument
 * constructor keeps the passed references, while the property setters store clones, so values set
 * through the properties, as XML deserialization does, are independent of the caller's objects.
 */
using System.Xml.Serialization;

namespace Agilent.B1500.Analysis.Methods
{
    /// <summary>
    /// This is serializable class containing a pair of Plane and Pointer collections.
    /// </summary>
    [XmlRootAttribute(ElementName="PlanePointer", Namespace="Agilent.B1500.Analysis.Methods")]
    public class PlanePointer
    {
        private PlaneKey key;
        private PointerCollection pointers;

        public PlanePointer()
        {
            key = new PlaneKey();
            pointers = new PointerCollection();
        }

        /// <summary>
        /// No copy and no null check is made here, unlike the setters.
        /// </summary>
        public PlanePointer(PlaneKey key, PointerCollection pointers)
        {
            this.key = key;
            this.pointers = pointers;
        }

        [XmlElementAttribute]
        public PlaneKey Key
        {
            get { return key; }
            // A null value throws NullReferenceException; the Pointers setter behaves the same.
            set { key = (PlaneKey)value.Clone(); }
        }

        [XmlElementAttribute]
        public PointerCollection Pointers
        {
            get { return pointers; }
            set { pointers = (PointerCollection)value.Clone(); }
        }
    }
}
