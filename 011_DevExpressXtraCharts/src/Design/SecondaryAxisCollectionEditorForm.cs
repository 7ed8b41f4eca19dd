/*
 * Edits a chart's secondary axis collection in a designer dialog, with one subclass for X axes and
 * one for Y axes. The base class gives CollectionEditorForm the listing, removal and reordering of
 * the collection. Adding goes through two abstract steps: CreateSecondaryAxis builds a named axis,
 * and AddItems inserts it into the subclass's typed collection. Edits in the property grid and
 * component-change notifications from the designer both call Change, as wired in the constructor.
 */
using System;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace DevExpress.XtraCharts.Design {
    public abstract partial class SecondaryAxisCollectionEditorForm : CollectionEditorForm {
        SecondaryAxisCollection collection;
        IComponentChangeService changeService;

        protected SecondaryAxisCollection Collection {
            get { return collection; }
        }
        protected override object[] CollectionToArray {
            get { return collection.ToArray(); }
        }
        protected override bool SelectableItems {
            get { return true; }
        }
        /// <summary>
        /// Creation and insertion are split so that each subclass chooses the axis type and the
        /// typed Add. The returned array holds only the new axis.
        /// </summary>
        protected override object[] AddItems() {
            Axis axis = CreateSecondaryAxis(collection);
            AddItems(axis);
            return new object[] { axis };
        }
        protected override void RemoveItem(object item) {
            collection.Remove((AxisBase)item);
        }
        protected override void Swap(int index1, int index2) {
            collection.Swap(index1, index2);
        }
        protected abstract void AddItems(Axis axis);
        protected abstract Axis CreateSecondaryAxis(SecondaryAxisCollection collection);
        /// <summary>
        /// Both handlers call Change, so edits in the grid and changes made elsewhere in the
        /// designer are treated alike.
        /// </summary>
        void propertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e) {
            Change();
        }
        void OnComponentChanged(object sender, ComponentChangedEventArgs args) {
            Change();
        }        
    }
    public class SecondaryAxisXCollectionEditorForm : SecondaryAxisCollectionEditorForm {
        /// <summary>
        /// Hides the base Collection with an X-typed view. The cast holds because the constructor
        /// accepts only a SecondaryAxisXCollection.
        /// </summary>
        protected SecondaryAxisXCollection Collection {
            get { return (SecondaryAxisXCollection)base.Collection; }
        }

        public SecondaryAxisXCollectionEditorForm(IServiceProvider serviceProvider, SecondaryAxisXCollection collection) : base(serviceProvider, collection) {
        }
        protected override string GetItemDisplayText(int index) {
            return Collection[index].Name;
        }
        protected override Axis CreateSecondaryAxis(SecondaryAxisCollection collection) {
            // The collection generates the name before the axis is added to it.
            return new SecondaryAxisX(collection.GenerateName());
        }
        protected override void AddItems(Axis axis) {
            Collection.Add((SecondaryAxisX)axis);
        }
    }
    public class SecondaryAxisYCollectionEditorForm : SecondaryAxisCollectionEditorForm {
        protected SecondaryAxisYCollection Collection {
            get { return (SecondaryAxisYCollection)base.Collection; }
        }

        public SecondaryAxisYCollectionEditorForm(IServiceProvider serviceProvider, SecondaryAxisYCollection collection) : base(serviceProvider, collection) {
        }
        protected override string GetItemDisplayText(int index) {
            return Collection[index].Name;
        }
        protected override Axis CreateSecondaryAxis(SecondaryAxisCollection collection) {
            return new SecondaryAxisY(collection.GenerateName());
        }
        protected override void AddItems(Axis axis) {
            Collection.Add((SecondaryAxisY)axis);
        }
    }
}
