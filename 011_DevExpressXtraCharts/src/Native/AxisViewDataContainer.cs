/*
 * Holds, in registration order, the layout items for one axis side, together with the axis, its
 * grid and text data, and the direction in which offsets grow. Calculate first fixes StartOffset.
 * It then hands one running offset to each item in turn, adding each item's BeforeSpacing first,
 * so later items are placed beyond earlier ones. Items read StartOffset and PositiveOffsetSign
 * back from the container while they calculate, which is why registering an item also links it to
 * this container.
 */
using System;
using System.Collections;

namespace DevExpress.XtraCharts.Native
{
	public class AxisViewDataContainer
	{
		/// <summary>
		/// This is the indent added before an axis that does not sit directly against the diagram.
		/// </summary>
		const int SecondaryAxisIndent = 8;

		private ArrayList itemList = new ArrayList();
		private int Count { get { return itemList.Count; } }
		private AxisItemViewData this[int index] { get { return (AxisItemViewData)itemList[index]; } }

		private AxisBase axis = null;
		private AxisGridData gridData = null;
		private AxisTextData textData = null;
		private bool positiveOffsetSign;
		private bool closelyToDiagram = false;

		private int startOffset = 0;

		public AxisBase Axis { get { return axis; } }
		public AxisGridData GridData { get { return gridData; } }
		public AxisTextData TextData { get { return textData; } }
		public bool PositiveOffsetSign { get { return positiveOffsetSign; } }
		public int StartOffset { get { return startOffset; } }

		public AxisViewDataContainer(AxisBase axis, AxisGridData gridData, AxisTextData textData, bool positiveOffsetSign, bool closelyToDiagram)
		{
			this.axis = axis;
			this.gridData = gridData;
			this.textData = textData;
			this.positiveOffsetSign = positiveOffsetSign;
			this.closelyToDiagram = closelyToDiagram;
		}
		/// <summary>
		/// When the axis is not placed directly against the diagram and has items, the offset is
		/// shifted by the indent plus the items' corrections. For example, an offset of 0 with one
		/// AxisViewData whose inner extent is 1 becomes 9. The result is kept as StartOffset for
		/// the items to use.
		/// </summary>
		private void CalculateStartOffset(ref int offset)
		{
			if (!closelyToDiagram && Count > 0)
				offset += (SecondaryAxisIndent + CalculateStartOffsetCorrection());
			startOffset = offset;
		}
		private int CalculateStartOffsetCorrection()
		{
			int result = 0;
			for (int i = 0; i < Count; i++)
				result += this[i].CalculateStartOffsetCorrection();
			return result;
		}
		public void CalculateDiagramBoundsCorrection(RectangleCorrection rectCorrection)
		{
			for (int i = 0; i < Count; i++)
				this[i].CalculateDiagramBoundsCorrection(rectCorrection);
		}
		/// <summary>
		/// Items calculate in the order they were registered, so each one receives the offset left
		/// by the previous item.
		/// </summary>
		public void Calculate(INativeGraphics gr, IAxisMapping axisMapping, ref int offset)
		{
			CalculateStartOffset(ref offset);
			for (int i = 0; i < Count; i++)
			{
				offset += this[i].BeforeSpacing;
				this[i].Calculate(ref offset, gr, axisMapping);
			}
		}
		/// <summary>
		/// A null item is ignored. Otherwise the item is added and linked back to this container.
		/// </summary>
		public void RegisterItemViewData(AxisItemViewData itemData)
		{
			if (itemData != null)
			{
				itemList.Add(itemData);
				itemData.InitializeContainer(this);
			}
		}
		/// <summary>
		/// Returns the first item whose runtime type is exactly the given type. It returns null if
		/// nothing matches, or if the type is not a subclass of AxisItemViewData, which includes
		/// AxisItemViewData itself.
		/// </summary>
		public AxisItemViewData FindItemViewDataByType(Type itemViewDataType)
		{
			if (itemViewDataType.IsSubclassOf(typeof(AxisItemViewData)))
				for (int i = 0; i < Count; i++)
					if (this[i].GetType().Equals(itemViewDataType))
						return this[i];
			return null;
		}
	}
}
