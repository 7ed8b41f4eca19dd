/*
 * Base for one piece of axis layout, such as the axis line, placed at a running offset outward
 * from the diagram. A container calls InitializeContainer, then Calculate, which records the
 * incoming offset, lets the subclass compute its geometry and then moves the shared offset past
 * the item. Offsets are kept as positive distances and turned into signed coordinates through the
 * container's PositiveOffsetSign.
 */
namespace DevExpress.XtraCharts.Native
{
	public abstract class AxisItemViewData
	{
		private int baseOffset = 0;
		private AxisViewDataContainer container;
		
		protected AxisViewDataContainer Container { get { return container; } }
		protected int BaseOffset { get { return baseOffset; } }
		protected int StartOffset { get { return container.StartOffset; } }

		public virtual int BeforeSpacing { get { return 0; } }

		/// <summary>
		/// Negates the value when positiveSign is false, so 5 becomes -5.
		/// </summary>
		private static int ApplySignToValue(int value, bool positiveSign) 
		{
			if (positiveSign)
				return value;
			else
				return -value;
		}
		protected int ApplyOffsetSign(int offset) 
		{
			return ApplySignToValue(offset, this.container.PositiveOffsetSign);
		}
		protected int ApplyOffsetSignInverted(int offset) 
		{
			return ApplySignToValue(offset, !this.container.PositiveOffsetSign);
		}
		protected abstract void Calculate(INativeGraphics gr, IAxisMapping axisMapping);  
		protected abstract void UpdateOffset(ref int offset);
		/// <summary>
		/// Must run before Calculate, because StartOffset and the sign helpers read the container.
		/// </summary>
		public void InitializeContainer(AxisViewDataContainer container)
		{
			this.container = container;
		}
		public virtual int CalculateStartOffsetCorrection()
		{
			return 0;
		}
		/// <summary>
		/// The offset is saved in BaseOffset before the subclass calculates, so the subclass sees
		/// its starting position. UpdateOffset then advances the same ref value, and the next item
		/// starts there.
		/// </summary>
		public void Calculate(ref int offset, INativeGraphics gr, IAxisMapping axisMapping)
		{
			this.baseOffset = offset;
			Calculate(gr, axisMapping);
			UpdateOffset(ref offset);
		}
		public abstract void CalculateDiagramBoundsCorrection(RectangleCorrection rectCorrection);
	}
}
