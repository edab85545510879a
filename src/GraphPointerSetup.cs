namespace Agilent.B1500.Analysis.Methods {
    using System;
    using System.Collections;
    using System.Diagnostics.CodeAnalysis;
    using System.Xml.Serialization;
    using Agilent.B1500.Analysis.Methods.ServiceInterface;
    using Agilent.B1500.DataModels;
    using Agilent.B1500.InterOpModels;
    using Agilent.B1500.Transport;

    /// <summary>
    /// Graph pointer setup
    /// </summary>
    [XmlRoot("GraphPointerSetup", Namespace="Agilent.B1500.Analysis.Methods")]
    [SuppressMessage("Microsoft.Naming", "CA1720")]
    [SuppressMessage("Microsoft.Naming", "CA1716")]
    public class GraphPointerSetup : AutoMarshalByRefObject, IGraphPointerSetup, ICloneable {
        /// <summary>
        /// Caps the total number of pointers across planes and the highest label number, P1 to P30.
        /// </summary>
        private const int     maxCount    = 30;
        private const string  labelPrefix = "P";
        private Hashtable        table;
        private string           xName;
        private string[]         yNames;
        /// <summary>
        /// Add throws InvalidOperationException while this is null, and SetIndex and
        /// GetNearestIndex read it.
        /// </summary>
        private AnalysisMarker   marker;
        /// <summary>
        /// Every value lookup and index move reads this, so SetVectorData must run before them.
        /// </summary>
        private VectorDataAnalyzer vectorData;
        private bool             visible;
        private Memento          memento;

        /// <summary>
        /// Initializes a new instance of the <see cref="GraphPointerSetup"/> class.
        /// </summary>
        public GraphPointerSetup() {
            table    = new Hashtable();
            xName    = string.Empty;
            yNames   = new string[0];
            marker   = null;
            vectorData = null;
            visible  = true;
            memento  = null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GraphPointerSetup"/> class.
        /// </summary>
        /// <param name="org">The org.</param>
        protected GraphPointerSetup(GraphPointerSetup org) {
            // Marker and vector data are not carried over, so SetMarker and SetVectorData must be
            // called on the copy before Add or any lookup.
            table    = new Hashtable();
            foreach (DictionaryEntry entry in org.table) {
                table[entry.Key] = ((PointerCollection) entry.Value).Clone();
            }
            xName    = (string) org.xName.Clone();
            yNames   = (string[]) org.yNames.Clone();
            visible  = org.visible;
            // Modified on the copy reports false until Preserve is called on it.
            memento  = null;
        }

        #region Initialization Methods of GraphPointerSetup

        /// <summary>Clones object.</summary>
        /// <returns>Copied object.</returns>
        public object Clone() {
            return new GraphPointerSetup(this);
        }

        /// <summary>
        /// Sets the names of tracked axes.
        /// </summary>
        /// <param name="xAxis">An <see cref="AxisSetup"/> object of x-axis.</param>
        /// <param name="yAxes">An <see cref="AxisSetupCollection"/> object of y-axis.</param>
        public void SetAxesName(AxisSetup xAxis, AxisSetupCollection yAxes) {
            Throw.ForNullArgs(xAxis, yAxes);
            xName = xAxis.Descriptor.Name;
            yNames = new string[yAxes.Count];
            for (int i = 0; i < yAxes.Count; ++i) {
                yNames[i] = yAxes[i].Descriptor.Name;
            }
        }

        /// <summary>
        /// Sets the <see cref="AnalysisMarker"/> object.
        /// </summary>
        /// <param name="marker">An <see cref="AnalysisMarker"/> object.</param>
        public void SetMarker(AnalysisMarker marker) {
            this.marker = marker;
        }

        /// <summary>
        /// Sets the <see cref="VectorDataAnalyzer"/> object.
        /// </summary>
        /// <param name="vectorData">An <see cref="VectorDataAnalyzer"/> object.</param>
        public void SetVectorData(VectorDataAnalyzer vectorData) {
            this.vectorData = vectorData;
            // Pointers that already exist get their callbacks here, for example those set through
            // Planes. Pointers added later get them in Add or Unpack.
            foreach (PointerCollection pointers in this.table.Values) {
                Pointer[] points = pointers.ToArray();
                foreach (Pointer x in points) {
                    x.SetDataLookingUpMethod(new Pointer.DataLookingUpMethod(LookupData));
                    x.SetIndexSettingMethod(new Pointer.IndexSettingMethod(SetIndex));
                }
            }
        }

        /// <summary>
        /// Sets plane keys to y axes.
        /// </summary>
        /// <param name="yAxes">An <see cref="AxisSetupCollection"/> object of y-axis.</param>
        public void SetAxesPlaneKey(AxisSetupCollection yAxes) {
            Throw.ForNull(yAxes);
            foreach (PlaneKey key in table.Keys) {
                // Keys whose YIndex is past the current y axes are skipped, not removed.
                if (key.YIndex < yAxes.Count) {
                    yAxes[key.YIndex].SetPlaneKey(key);
                }
            }
        }

        /// <summary>
        /// Rebuilds the planes so that they follow the specified axes.
        /// </summary>
        /// <param name="xAxis">An <see cref="IAxisSetup"/> object of x-axis.</param>
        /// <param name="yAxes">An array of <see cref="IAxisSetup"/> objects of y-axis.</param>
        public void Sync(IAxisSetup xAxis, IAxisSetup[] yAxes) {
            Throw.ForNullArgs(xAxis, yAxes);
            // The table is rebuilt: a plane survives only if some y axis still carries its key
            // with a matching y name. It is re-keyed with the current x name and the axis position
            // i, and every other plane is dropped.
            Hashtable synced = new Hashtable();
            for (int i = 0; i < yAxes.Length; ++i) {
                IAxisSetup yAxis = yAxes[i];
                if (!PlaneKey.IsNull(yAxis.PlaneKey) && table.ContainsKey(yAxis.PlaneKey) && yAxis.PlaneKey.YName.Equals(((IDescriptor) yAxis.Descriptor).Name)) {
                    PointerCollection col = (PointerCollection) table[yAxis.PlaneKey];
                    synced[new PlaneKey(((IDescriptor) xAxis.Descriptor).Name, ((IDescriptor) yAxis.Descriptor).Name, i)] = col;
                }
            }
            table = synced;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the current setup is visible or ivisible in the graph.
        /// </summary>
        [XmlIgnore]
        public bool Visible {
            get { return visible; }
            set { visible = value; }
        }

        /// <summary>
        /// Gets or sets planes.
        /// </summary>
        [XmlElement]
        public PlanePointer[] Planes {
            get {
                ArrayList al            = new ArrayList();
                // Sorting gives the serialized planes a repeatable order.
                PlaneKey[] sortedKeys = GetSortedKeys();
                for (int i = 0; i < sortedKeys.Length; ++i) {
                    al.Add(new PlanePointer(sortedKeys[i], table[sortedKeys[i]] as PointerCollection));
                }
                return (PlanePointer[]) al.ToArray(typeof(PlanePointer));
            }
            set {
                // This replaces the planes rather than merging them, and a null array leaves the
                // table empty.
                table.Clear();
                if (value == null) {
                    return;
                }
                for (int i = 0; i < value.Length; ++i) {
                    // Hashtable.Add throws ArgumentException on equal keys. Pointers set here have
                    // no callbacks until SetVectorData runs.
                    table.Add(value[i].Key, value[i].Pointers);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has been modified.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if modified; otherwise, <c>false</c>.
        /// </value>
        [XmlIgnore]
        public bool Modified {
            get {
                return IsModify();
            }
        }
        #endregion

        #region Interface of IGraphPointerSetup
        /// <summary>
        /// Returns the pointers on the plane of yIndex and puts every other plane's pointers in
        /// residual. Here alResidual holds the matching plane and alPointerOf holds the rest.
        /// </summary>
        IPointer[] IGraphPointerSetup.Point(int yIndex, out IPointer[] residual) {
            if (yIndex < 0 || yIndex >= yNames.Length) {
                throw new ArgumentOutOfRangeException("yIndex");
            }

            ArrayList alResidual = new ArrayList();
            ArrayList alPointerOf = new ArrayList();

            #region Split residual and pointers at the yIndex.
            foreach (PlaneKey key in this.table.Keys) {
                // The key is matched by value against one built from the current names, so a plane
                // stored under an older x name counts as residual.
                if (key.Equals(new PlaneKey(this.xName, this.yNames[yIndex], yIndex))) {
                    alResidual.AddRange((this.table[key] as PointerCollection).ToArray());    
                } else {
                    alPointerOf.AddRange((this.table[key] as PointerCollection).ToArray());
                }
            }
            #endregion
            
            residual = new IPointer[alPointerOf.Count];
            for (int i = 0; i < residual.Length; ++i) {
                residual[i] = (IPointer) alPointerOf[i];
            }
            
            IPointer[] ret = new IPointer[alResidual.Count];
            for (int i = 0; i < ret.Length; ++i) {
                ret[i] = (IPointer) alResidual[i];
            }
            return ret;
        }

        IPointer IGraphPointerSetup.Add(int yIndex) {
            if (yIndex < 0 || yIndex >= yNames.Length) {
                throw new ArgumentOutOfRangeException("yIndex");
            }
            if (marker == null) {
                throw new InvalidOperationException();
            }
            // Counts pointers on every plane.
            if (GetPointerCount() >= maxCount) {
                throw new TooManyPointersException(maxCount);
            }
            // The marker's position must give valid, non-NaN values on both axes of this plane.
            if (!GetValidity(this.marker.AbsoluteIndex, yIndex)) {
                throw new InvalidValuePointingException();
            }
            PlaneKey targetPlaneKey = new PlaneKey(this.xName, this.yNames[yIndex], yIndex);
            Pointer  pointer        = new Pointer();
            if (!table.ContainsKey(targetPlaneKey)) {
                PointerCollection col = new PointerCollection();
                col.Add(pointer);
                table[targetPlaneKey] = col;
            }
            else {
                (this.table[targetPlaneKey] as PointerCollection).Add(pointer);
            }
            // Starts at the marker position and takes the lowest free label.
            pointer.Index = marker.AbsoluteIndex;
            pointer.Label = GetFirstVacantLabel();
            pointer.SetDataLookingUpMethod(new Pointer.DataLookingUpMethod(LookupData));
            pointer.SetIndexSettingMethod(new Pointer.IndexSettingMethod(SetIndex));
            return pointer;
        }

        void IGraphPointerSetup.Remove(IPointer item) {
            foreach (PointerCollection col in table.Values) {
                if (col.Contains(item)) {
                    col.Remove(item);
                    return;
                }
            }
        }

        void IGraphPointerSetup.Clear() {
            table.Clear();
        }

        /// <summary>Clears this object to default.</summary>
        public void Clear() {
            this.table.Clear();
        }
        #endregion

        #region Stores/Restores the pointer setup
        /// <summary>
        /// Preserves the pointer setup in <see cref="Memento"/> object.
        /// </summary>
        public void Preserve() {
            memento = new Memento(this);
        }
        #endregion

        #region Packs/Unpacks the GraphPointerSetup
        /// <summary>
        /// Packs the <see cref="GraphPointerSetup"/> to the specified <see cref="IParameterPack"/>.
        /// </summary>
        /// <param name="package">An <see cref="IParameterPack"/>.</param>
        ///	<param name="traits">An <see cref="AnalysisSuiteTransportTraits.IPointer"/> object.</param>
        public void Pack(IParameterPack package, AnalysisSuiteTransportTraits.IPointer traits) {
            Throw.ForNull(package);
            PlaneKey[] sortedKeys = GetSortedKeys();
            // index numbers pointers across all planes in sorted key order, and each pointer
            // writes its plane key under the same index. Example: 2 pointers on plane A and 1 on
            // plane B use 0 and 1 for A and 2 for B.
            int index = 0;
            for (int i = 0; i < sortedKeys.Length; ++i) {
                Pointer[] pointers = (table[sortedKeys[i]] as PointerCollection).ToArray();
                for (int j = 0; j < pointers.Length; ++j, ++index) {
                    sortedKeys[i].Pack(package, traits.Plane, index);
                    pointers[j].Pack(package, traits.Point, index);
                }
            }
        }

        /// <summary>
        /// Unpacks the <see cref="GraphPointerSetup"/> from the specified <see cref="IParameterPack"/>.
        /// </summary>
        /// <param name="package">An <see cref="IParameterPack"/>.</param>
        /// <param name="traits">An <see cref="AnalysisSuiteTransportTraits.IPointer"/> object.</param>
        public void Unpack(IParameterPack package, AnalysisSuiteTransportTraits.IPointer traits) {
            Throw.ForNull(package);
            this.table.Clear();
            // Entries are located through the plane's YIndex parameter, and items with equal keys
            // are regrouped into one collection.
            int[] indicesAsPlaneKey = package.Parameters.IndicesOf(traits.Plane.YIndex);
            for (int i = 0; i < indicesAsPlaneKey.Length; ++i) {
                int index = package.Parameters[indicesAsPlaneKey[i]].Index;
                PlaneKey key = new PlaneKey();
                key.Unpack(package, traits.Plane, index);

                Pointer pointer = new Pointer();
                pointer.Unpack(package, traits.Point, index);
                // Callbacks are attached so unpacked pointers can look up values and move.
                pointer.SetDataLookingUpMethod(new Pointer.DataLookingUpMethod(LookupData));
                pointer.SetIndexSettingMethod(new Pointer.IndexSettingMethod(SetIndex));

                if (!table.ContainsKey(key)) {
                    PointerCollection col = new PointerCollection();
                    col.Add(pointer);

                    table.Add(key, col);
                } else {
                    (this.table[key] as PointerCollection).Add(pointer);
                }
            }
        }
        #endregion

        #region Callbacks
        /// <summary>
        /// Looks up the data.
        /// </summary>
        /// <param name="pointer">The pointer.</param>
        /// <param name="x">The x.</param>
        /// <param name="y">The y.</param>
        private void LookupData(Pointer pointer, out IQualifiedDouble x, out IQualifiedDouble y) {
            // A linear scan over the planes; a pointer not held by this setup raises
            // ArgumentException.
            PlaneKey key = GetKey(pointer);
            if (key == null) {
                throw new ArgumentException();
            }

            // Both coordinates are read at the same data index, using the x and y names of the
            // pointer's plane.
            x = vectorData.GetValue(key.XName, pointer.Index);
            y = vectorData.GetValue(key.YName, pointer.Index);
        }

        /// <summary>
        /// Sets the index.
        /// </summary>
        /// <param name="pointer">The pointer.</param>
        /// <param name="offsetIndex">Index of the offset.</param>
        private void SetIndex(Pointer pointer, double offsetIndex) {
            // Obtains the current partition index.
            int low;
            int high;
            // low and high bound the partition that holds the current index, and a negative bound
            // raises ArgumentException.
            vectorData.GetPartitionIndexRange(pointer.Index, out low, out high);
            if (low < 0 || high < 0) {
                throw new ArgumentException();
            }

            // With interpolation the target goes through DoubleConverter.Round with 0.001.
            // Otherwise Math.Round makes it a whole index, rounding halves to even, so 12.5
            // becomes 12. Example: index 10, offset 2.6 and range 0 to 12 give 12.6, which rounds
            // to 13 and is clamped to 12.
            double temp = (marker.Interpolation ? 
                DoubleConverter.Round(pointer.Index + offsetIndex, 0.001) :
                Math.Round(pointer.Index + offsetIndex));
            // The index never leaves the partition of the pointer's current index.
            pointer.Index = Math.Max(Math.Min(temp, high), low);
        }
        #endregion

        #region Implementation methods
        /// <summary>
        /// Gets the key.
        /// </summary>
        /// <param name="pointer">The pointer.</param>
        /// <returns></returns>
        private PlaneKey GetKey(Pointer pointer) {
            foreach (PlaneKey key in this.table.Keys) {
                PointerCollection col = (PointerCollection) table[key];
                if (col.Contains(pointer)) {
                    return key;
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the validity.
        /// </summary>
        /// <param name="dataIndex">Index of the data.</param>
        /// <param name="yIndex">Index of the y.</param>
        /// <returns></returns>
        private bool GetValidity(double dataIndex, int yIndex) {
            IQualifiedDouble x = vectorData.GetValue(xName, dataIndex);
            IQualifiedDouble y = vectorData.GetValue(yNames[yIndex], dataIndex);
            // Both axes must be valid and non-NaN at this index.
            return x.Validity.Valid && !double.IsNaN(x.Value) && y.Validity.Valid && !double.IsNaN(y.Value);
        }

        /// <summary>
        /// Gets the sorted keys.
        /// </summary>
        /// <returns></returns>
        private PlaneKey[] GetSortedKeys() {
            PlaneKey[] keys = new PlaneKey[table.Count];
            int index   = 0;
            foreach (PlaneKey key in table.Keys) {
                keys[index ++] = key;
            }
            // Array.Sort needs PlaneKey to be comparable, or it throws InvalidOperationException.
            Array.Sort(keys);
            return keys;
        }

        /// <summary>
        /// Determines whether the specified instance has been modified.
        /// </summary>
        /// <returns>
        ///	<c>true</c> if the specified instance has been modified; otherwise, <c>false</c>.
        /// </returns>
        private bool IsModify() {
            if (memento == null) {
                return false;
            }
            // A fresh snapshot of the current state is compared with the preserved one.
            return !memento.Equals(new Memento(this));
        }

        /// <summary>
        /// Gets the count of pointers.
        /// </summary>
        /// <returns></returns>
        private int GetPointerCount () {
            int count = 0;
            foreach (PointerCollection col in this.table.Values) {
                count += col.Count;
            }
            return count;
        }

        /// <summary>
        /// Gets the first vacant label.
        /// </summary>
        /// <returns></returns>
        private string GetFirstVacantLabel() {
            ArrayList labels = new ArrayList();
            foreach (PointerCollection col in this.table.Values) {
                Pointer[] points = col.ToArray();
                foreach (Pointer p in points) {
                    labels.Add(p.Label);
                }
            }
            // Picks the lowest unused label. Example: with P1 and P3 taken, P2 is returned.
            for (int i = 1; i <= maxCount; i ++) {
                string temp = labelPrefix + i.ToString();
                if (!labels.Contains(temp)) {
                    return temp;
                }
            }
            // Reached only when P1 through P30 are all taken.
            return string.Empty;
        }

        /// <summary>
        /// Gets nearest pointer index from the give axes setup and values.
        /// </summary>
        /// <param name="axisX">The x axis.</param>
        /// <param name="valueX">The x value.</param>
        /// <param name="axisY">The y axis.</param>
        /// <param name="valueY">The y value.</param>
        /// <returns>Index of nearest pointer.</returns>
        public double GetNearestIndex(IAxisSetup axisX, double valueX, IAxisSetup axisY, double valueY) {
            // Throws if no marker is set.
            return marker.GetNearestIndex(axisX, valueX, axisY, valueY);
        }
        #endregion

        #region Inner class

        /// <summary>
        /// Preserves the pointer setup.
        /// </summary>
        private class Memento {
            Hashtable table;

            /// <summary>
            /// Initializes a new instance of the <see cref="GraphPointerSetup.Memento"/> class.
            /// </summary>
            /// <param name="target">The target.</param>
            public Memento(GraphPointerSetup target) {
                table = new Hashtable();
                foreach (PlaneKey key in target.table.Keys) {
                    PointerCollection col = target.table[key] as PointerCollection;
                    // Empty collections are left out, so a plane emptied by Remove compares equal
                    // to one that never existed.
                    if (col != null && col.Count != 0) {
                        table[key.Clone()] = col.Memorize();
                    }
                }
            }

            /// <summary>
            /// Determines whether the specified object holds the same pointer setup.
            /// </summary>
            /// <returns>
            /// <c>true</c> if the specified object holds the same pointer setup; otherwise, <c>false</c>.
            /// </returns>
            public override bool Equals(object obj) {
                Memento target = obj as Memento;
                if (target == null) {
                    return false;
                }
                // Resolves to the private Hashtable overload below.
                return this.Equals(target.table);
            }

            /// <summary>
            /// Serves as a hash function for a particular type.
            /// </summary>
            /// <returns>
            /// A hash code for the current <see cref="T:System.Object"></see>.
            /// </returns>
            public override int GetHashCode() {
                return this.table.GetHashCode();
            }

            private bool Equals(Hashtable target) {
                if (target.Keys.Count != this.table.Keys.Count) {
                    return false;
                }

                foreach (PlaneKey key in this.table.Keys) {
                    // The tables are equal when the key counts match and every key is present with
                    // an equal value.
                    if (!target.ContainsKey(key) || !target[key].Equals(this.table[key])) {
                        return false;
                    }
                }

                return true;
            }
        }
        #endregion
    }
}
