/*
 * Provides named chart-element collections and the typed collections that hold an XY diagram's
 * secondary X and Y axes. The named base collects the current item names so GenerateName can build
 * a unique name from a per-collection prefix, and it finds elements by exact name. The
 * secondary-axis base adds Axis-typed add, remove and lookup methods, plus a search that also
 * looks inside each axis. The X and Y subclasses fix the name prefix and the element type.
 */
using System;
using System.Collections.Generic;
using DevExpress.Utils;
using System.ComponentModel.Design.Serialization;
using DevExpress.XtraCharts.Native;
using System.ComponentModel;

namespace DevExpress.XtraCharts {
	public abstract class ChartElementNamedCollection : ChartCollectionBase {
		protected ChartElementNamedCollection() : base() {
		}
		protected ChartElementNamedCollection(ChartElement owner) : base(owner) {
		}

		/// <summary>
		/// Casts every item to ChartElementNamed, so each stored item must derive from it.
		/// </summary>
		private string[] GetNames() {
			string[] names = new string[Count];
			for(int i = 0; i < Count; i++)
				names[i] = ((ChartElementNamed)List[i]).Name;
			return names;
		}

		protected abstract string NamePrefix { get; }

		public ChartElementNamed[] ToArray() {
			return (ChartElementNamed[])InnerList.ToArray(typeof(ChartElementNamed));
		}
		public string GenerateName() {
			// Passing every existing name lets the generator avoid clashing with any item already
			// in the collection.
			return NameGenerator.UniqueName(NamePrefix, GetNames());
		}
		public ChartElementNamed GetElementByName(string name) {
			// Linear scan using ordinal, case-sensitive string equality. If names repeat, the
			// first match in list order wins; if nothing matches, the result is null.
			foreach(ChartElementNamed element in this)
				if(element.Name == name)
					return element;
			return null;
		}
	}

	public abstract class SecondaryAxisCollection : ChartElementNamedCollection {
		/// <summary>
		/// Casts the owner given at construction back to the XYDiagram.
		/// </summary>
		internal XYDiagram Owner { get { return (XYDiagram)base.Owner; } }
		#region Properties
		internal string[] Names {
			get {
				string[] names = new string[Count];
				for(int i = 0; i < Count; i++)
					names[i] = ((Axis)List[i]).Name;
				return names;
			}
		}
		#endregion

		internal SecondaryAxisCollection(XYDiagram diagram) : base(diagram) {
		}

		/// <summary>
		/// True if obj is one of the axes itself, or anything an axis reports through Contains;
		/// axes are checked in list order and the search stops at the first hit.
		/// </summary>
		internal bool ContainsWithChildren(object obj) {
			for(int i = 0; i < Count; i++) {
				if(List[i] == obj)
					return true;
				if(((Axis)List[i]).Contains(obj))
					return true;
			}
			return false;
		}

		public void AddRange(Axis[] coll) {
			base.AddRange(coll);
		}
		public void Remove(Axis axis) {
			base.Remove(axis);
		}
		public bool Contains(Axis axis) {
			return base.Contains(axis);
		}
		public Axis GetAxisByName(string name) {
			// Null when no element has the name; if the matched element is not an Axis, the cast
			// throws InvalidCastException.
			return (Axis)GetElementByName(name);
		}
	}
	#region SecondaryAxisXCollection
	[DesignerSerializer("DevExpress.XtraCharts.Design.ChartCollectionSerializer,DevExpress.XtraCharts.v6.3", "System.ComponentModel.Design.Serialization.CodeDomSerializer")]
	public class SecondaryAxisXCollection : SecondaryAxisCollection {
		/// <summary>
		/// Prefix GenerateName uses for new secondary X axes.
		/// </summary>
		protected override string NamePrefix { get { return "secondaryAxisX"; } }

		internal SecondaryAxisXCollection(XYDiagram diagram) : base(diagram) {
		}

		#region Properties.Item
		[Description("Provides indexed access to individual items in the collection.")]
		public SecondaryAxisX this[int index] { get { return ((SecondaryAxisX)List[index]); } }
		#endregion
		#region Methods
		/// <summary>
		/// Returns the index that the base Add reports.
		/// </summary>
		public int Add(SecondaryAxisX axis) {
			return base.Add(axis);
		}

		public void AddRange(SecondaryAxisX[] coll) {
			base.AddRange(coll);
		}
		public void Remove(SecondaryAxisX axis) {
			base.Remove(axis);
		}
		public bool Contains(SecondaryAxisX axis) {
			return base.Contains(axis);
		}
		#endregion
	}
	#endregion

	#region SecondaryAxisYCollection
	[DesignerSerializer("DevExpress.XtraCharts.Design.ChartCollectionSerializer,DevExpress.XtraCharts.v6.3", "System.ComponentModel.Design.Serialization.CodeDomSerializer")]
	public class SecondaryAxisYCollection : SecondaryAxisCollection {
		/// <summary>
		/// Prefix GenerateName uses for new secondary Y axes.
		/// </summary>
		protected override string NamePrefix { get { return "secondaryAxisY"; } }

		internal SecondaryAxisYCollection(XYDiagram diagram) : base(diagram) {
		}

		#region Properties.Item
		[Description("Provides indexed access to individual items in the collection.")]
		public SecondaryAxisY this[int index] { get { return ((SecondaryAxisY)List[index]); } }
		#endregion
		#region Methods
		public int Add(SecondaryAxisY axis) {
			return base.Add(axis);
		}

		public void AddRange(SecondaryAxisY[] coll) {
			base.AddRange(coll);
		}
		public void Remove(SecondaryAxisY axis) {
			base.Remove(axis);
		}
		public bool Contains(SecondaryAxisY axis) {
			return base.Contains(axis);
		}
		#endregion
	}
	#endregion
}
