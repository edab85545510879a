/*
 * Identifies an XY plane by X axis name, Y axis name and zero-based Y axis index, and compares,
 * hashes and prints keys by those three fields. Pack writes the index one-based and Unpack
 * converts it back, so -1 (the default, "no index") survives a round trip. IsNull tests whether a
 * key equals the default key.
 */
using System;
using System.Xml.Serialization;
using Agilent.B1500.Analysis.Methods.ServiceInterface;
using Agilent.B1500.Transport;

namespace Agilent.B1500.Analysis.Methods
{
    /// <summary>
    /// This serializable class contains XY-Plane Key.
    /// </summary>
    [XmlRootAttribute(ElementName="PlaneKey", Namespace="Agilent.B1500.Analysis.Methods")]
    public class PlaneKey : InterOpModels.AutoMarshalByRefObject, IPlaneKey, IComparable, ICloneable
    {
        private string xName;
        private string yName;
        private int yIndex;
        /// <summary>
        /// Separator placed between the three fields in ToString, whose text feeds GetHashCode.
        /// </summary>
        private const string Delimiter = "\t";

        /// <summary>
        /// Empty names and index -1; IsNull compares against exactly this state.
        /// </summary>
        public PlaneKey()
        {
            xName = string.Empty;
            yName = string.Empty;
            yIndex = -1;
        }

        /// <summary>
        /// Names are stored unchecked; a null XName makes comparison throw, which Equals turns into
        /// false.
        /// </summary>
        public PlaneKey (string xName, string yName, int yIndex)
        {
            this.xName = xName;
            this.yName = yName;
            this.yIndex = yIndex;
        }

        protected PlaneKey (PlaneKey org)
        {
            this.xName = org.xName;
            this.yName = org.yName;
            this.yIndex = org.yIndex;
        }

        #region ICloneable members
        public object Clone()
        {
            return new PlaneKey(this);
        }
        #endregion

        #region Persistent Members
        /// <summary>
        /// True only for a key with empty names and index -1; null or an IPlaneKey of another class
        /// gives false, through the catch in Equals.
        /// </summary>
        public static bool IsNull(IPlaneKey x)
        {
            return (new PlaneKey()).Equals(x);
        }
        #endregion

        #region IComparable Members
        /// <summary>
        /// A non-PlaneKey argument turns the cast failure into ArgumentException; null is accepted
        /// and compares as greater (1).
        /// </summary>
        public int CompareTo(Object obj)
        {
            try
            {
                return CompareTo((PlaneKey)obj);
            }
            catch (InvalidCastException)
            {
                throw new ArgumentException();
            }
        }

        /// <summary>
        /// Any exception during comparison means not equal.
        /// </summary>
        public override bool Equals(Object obj)
        {
            try
            {
                return CompareTo(obj) == 0;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Equal keys produce the same ToString text, so they hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }
        #endregion

        public override string ToString()
        {
            // For example, X "Vg", Y "Id" and index 0 give "Vg", a tab, "Id", a tab, "0".
            return string.Join (Delimiter, new string[] {xName, yName, yIndex.ToString()});
        }

        [XmlElement]
        public string XName
        {
            get { return xName; }
            set { xName = value; }
        }
        
        [XmlElement]
        public string YName
        {
            get { return yName; }
            set { yName = value; }
        }

        [XmlElement]
        public int YIndex
        {
            get { return yIndex; }
            set { yIndex = value; }
        }

        /// <summary>
        /// The index goes out one-based: 0 is written as 1, and the default -1 as 0.
        /// </summary>
        public void Pack(IParameterPack package, AnalysisSuiteTransportTraits.IPlane traits, int index)
        {
            Throw.ForNull (package);

            package.AddParameter(traits.XAxis, index, xName);
            package.AddParameter(traits.YAxis, index, yName);
            package.AddParameter (traits.YIndex, index, yIndex +1);
        }

        /// <summary>
        /// A missing parameter leaves its field unchanged.
        /// </summary>
        public void Unpack(IParameterPack package, AnalysisSuiteTransportTraits.IPlane traits, int index)
        {
            Throw.ForNull (package);
            
            Parameter p = null;
            string v = null;

            p = package.Parameters[traits.XAxis, index];
            if(p != null)
            {
                v = string.Empty;
                p.GetValue(ref v);
                xName = v;
            }
            
            p = package.Parameters[traits.YAxis, index];
            if(p != null)
            {
                v = string.Empty;
                p.GetValue(ref v);
                yName = v;
            }

            p = package.Parameters[traits.YIndex, index];
            if(p != null)
            {
                int _v = -1;
                p.GetValue(ref _v);
                // Undoes Pack's shift for non-negative values: 1 becomes 0 and 0 becomes -1; a
                // negative value is kept as it is.
                yIndex = _v >= 0? _v -1 : _v;
            }
        }

        /// <summary>
        /// Orders by XName, then YName, then the index difference. For example, equal names with
        /// indices 2 and 0 give 2, and a null argument gives 1.
        /// </summary>
        private int CompareTo(PlaneKey value)
        {
            int result;
            if (value == null) 
            {
                result = 1;
            }
            else
            {
                result = 0;
            }
            if (result != 0) 
            {
                return result;
            }
            if ((result = xName.CompareTo(value.xName)) != 0)
            {
                return result;
            }
            if ((result = yName.CompareTo(value.yName)) != 0)
            {
                return result;
            }
            return YIndex - value.yIndex;
        }
    }
}
