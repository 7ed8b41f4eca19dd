/*
 * Holds a series' data filters and the conjunction mode that joins them, and provides a designer
 * converter that lists candidate data sources. Each change to the filters or the mode is wrapped
 * in Changing and Changed, and Changed first drops the bound points of a Series owner. Each filter
 * gets the owning series as its Owner before its column name is checked. The converter puts a null
 * entry first, then the IListSource and IList references from the design context.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Collections;
using DevExpress.XtraCharts.Localization;

namespace DevExpress.XtraCharts {
    [
    DesignerSerializer("DevExpress.XtraCharts.Design.ChartCollectionSerializer,DevExpress.XtraCharts.v6.3", "System.ComponentModel.Design.Serialization.CodeDomSerializer")
    ]
    public class DataFilterCollection : ChartCollectionBase {
        ConjunctionTypes conjunctionMode;

        [
        DefaultValue(ConjunctionTypes.And),
        Description("Gets or sets the conjunction mode for filter conditions defined by the collection's items.")]
        public ConjunctionTypes ConjunctionMode {
            get { return conjunctionMode; }
            set {
                // Assigning the current value returns early, so no change notification fires and a
                // Series owner keeps its bound points.
                if (value == conjunctionMode) return;
                Changing();
                conjunctionMode = value;
                Changed();
            }
        }

        [Description("Provides indexed access to individual items in the collection.")]
        public DataFilter this[int index] {  get { return (DataFilter) this.List[index]; } }
        
        internal DataFilterCollection(SeriesBase series) {
            Owner = series;
        }
        public int Add(DataFilter filter) {
            // Owner is assigned before the column check, so a filter rejected here still has this
            // series as its Owner.
            filter.Owner = (SeriesBase) Owner;
            if(!filter.CheckColumnName(filter.ColumnName))
                throw new ArgumentException(string.Format(ChartLocalizer.GetString(ChartStringId.MsgIncorrectDataMember), filter.ColumnName));
            Changing();
            int res = base.Add(filter);
            Changed();
            return res;
        }
        public int Add(string columnName, string dataTypeName, DataFilterCondition condition, object val) {
            return Add(new DataFilter(columnName, dataTypeName, condition, val));
        }
        public void AddRange(DataFilter[] coll) {
            Changing();
            // Every filter is checked before base.AddRange runs, so one bad column name throws and
            // none of the array is added, though filters ahead of it already have their Owner set.
            foreach(DataFilter filter in coll) {
                filter.Owner = (SeriesBase) Owner;
                if(!filter.CheckColumnName(filter.ColumnName))
                    throw new ArgumentException(string.Format(ChartLocalizer.GetString(ChartStringId.MsgIncorrectDataMember), filter.ColumnName));
            }
            base.AddRange(coll);
            Changed();
        }
        public void Remove(DataFilter filter) {
            Changing();
            base.Remove(filter);
            Changed();
        }
        protected override void Changed() {
            // Only a Series owner has its bound points cleared; any other owner just gets the base
            // notification.
            if(Owner is Series)
                ((Series)Owner).ClearBoundPoints();
            base.Changed();
        }
    } 
}

namespace DevExpress.XtraCharts.Native {
    public class DataSourceTypeConverter : ReferenceConverter {
        ReferenceConverter listConverter;
        static void FillStandardValues(TypeConverter.StandardValuesCollection coll, ArrayList arr) {
            ListBindableAttribute attr;
            foreach(object val in coll) {
                // Nulls are skipped here because GetStandardValues adds a single null entry
                // itself.
                if(val == null)
                    continue;
                attr = (ListBindableAttribute)TypeDescriptor.GetAttributes(val)[typeof(ListBindableAttribute)];
                // A value without a ListBindable attribute counts as bindable, so only one marked
                // ListBindable(false) is left out.
                if(attr == null || attr.ListBindable)
                    arr.Add(val);
            }
        }
        public DataSourceTypeConverter() : base(typeof(IListSource)) {
            listConverter = new ReferenceConverter(typeof(IList));
        }
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
            return true;
        }
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) {
            return true;
        }
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
            ArrayList list = new ArrayList();
            // The null entry comes first so that no data source can be chosen, and since the
            // values are exclusive, only entries in this list can be picked.
            list.Add(null);
            FillStandardValues(base.GetStandardValues(context), list);
            FillStandardValues(listConverter.GetStandardValues(context), list);
            return new TypeConverter.StandardValuesCollection(list);
        }
    }
}
