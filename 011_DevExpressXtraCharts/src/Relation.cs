/*
 * Links a parent series point, which owns the relation, to a child point. The child is held both
 * as a reference and as an ID. While the relation has no owner, ChildPoint reads and writes the
 * stored reference. Once it is owned, ChildPoint looks the point up by ID in the parent's series,
 * and assignment is checked and wrapped in change notifications.
 */
using System;
using System.ComponentModel;
using DevExpress.Utils.Serializing;
using DevExpress.XtraCharts.Localization;

namespace DevExpress.XtraCharts {
	public abstract class Relation : ChartElement {
		/// <summary>
		/// Stays -1 when no child ID or point is supplied.
		/// </summary>
		int childPointID = -1;
		SeriesPoint childPoint;

		/// <summary>
		/// Null when there is no SeriesPoint owner, which selects the detached path in ChildPoint.
		/// </summary>
		SeriesPointRelationCollection Relations {
			get {
				return (ParentPoint != null) ? ParentPoint.Relations : null;
			}
		}

		[
		EditorBrowsable(EditorBrowsableState.Never), Browsable(false)
		]
		public int ChildPointID {
			get { return childPointID; }
			set {
				// After the relation is owned, the ID can be set directly only during loading.
				if (Owner != null && !Loading)
					throw new NotSupportedException(ChartLocalizer.GetString(ChartStringId.MsgInternalPropertyChangeError));
				childPointID = value;
			}
		}
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		TypeConverter(typeof(ExpandableObjectConverter)),
		Description("Gets or sets a child point of the relation. ")
		]
		public SeriesPoint ChildPoint {
			get {
				// When attached, the stored reference is ignored and childPointID decides the
				// result.
				return Relations == null ? childPoint : Relations.Series.Points.GetByID(childPointID);
			} 
			set {
				if (Relations == null) {
					childPoint = value;
				}
				else {
					// The ID is updated together with the reference so that later lookups by ID
					// resolve to this point.
					Relations.TestPoint(value);
					Changing();
					childPoint = value;
					childPointID = value.SeriesPointID;
					Changed();
				}
			}
		}
		[
		Description("Provides access to a parent point in the relation. "),
		TypeConverter(typeof(ExpandableObjectConverter)),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public SeriesPoint ParentPoint {
			get { return Owner as SeriesPoint; }
		}

		protected Relation() : base() {
		}
		
		/// <summary>
		/// Records the point's ID through the chained constructor, then keeps the reference.
		/// </summary>
		protected Relation(SeriesPoint childPoint) : this(childPoint.SeriesPointID) {
			this.childPoint = childPoint;
		}
		
		protected Relation(int childPointID) : this() {
			this.childPointID = childPointID;
		}

		public override void Assign(ChartElement obj) {
			base.Assign(obj);
			Relation r = obj as Relation;
			if (r == null) 
				return;
			// Copies fields directly, bypassing the setter checks and notifications.
			this.childPointID = r.childPointID;
			this.childPoint = r.childPoint;
		}
	}
}
