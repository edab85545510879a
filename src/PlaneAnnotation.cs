/*
 * Serializable pairing of a plane key with that plane's point annotations. The default constructor
 * gives an empty key and an empty collection. The two-argument constructor keeps the passed
 * references, while the property setters store clones, so values set through the properties, as
 * XML deserialization does, are not shared with the caller.
 */
using System.Xml.Serialization;

namespace Agilent.B1500.Analysis.Methods
{
    /// <summary>
    /// This is serializable class containing XY Annotation informations with corresponding XY Plane keywords.
    /// </summary>
    [XmlRootAttribute(ElementName="PlaneAnnotation", Namespace="Agilent.B1500.Analysis.Methods")]
    public class PlaneAnnotation
    {
        private PlaneKey key;
        private PointAnnotationCollection annotations;

        public PlaneAnnotation()
        {
            key = new PlaneKey();
            annotations = new PointAnnotationCollection();
        }

        /// <summary>
        /// No copy and no null check; a later change to either argument shows through this object.
        /// </summary>
        public PlaneAnnotation(PlaneKey key, PointAnnotationCollection annotations)
        {
            this.key = key;
            this.annotations = annotations;
        }

        [XmlElementAttribute]
        public PlaneKey Key
        {
            get 
            { 
                return key; 
            }
            set 
            { 
                // A null value throws NullReferenceException; the same holds for the Annotations
                // setter.
                key = (PlaneKey)value.Clone();
            }
        }

        [XmlElementAttribute]
        public PointAnnotationCollection Annotations
        {
            get 
            { 
                return annotations; 
            }
            set 
            { 
                annotations = (PointAnnotationCollection)value.Clone();
            }
        }
    }
}
