using System.Runtime.InteropServices;
using System.Xml;
using System.Drawing;

namespace JalleRex.Classes.XmlPen
{
    /// <summary>
	/// Summary description for IXmlPenBlock.
	/// </summary>
	[ComVisible(false)]
	public interface IXmlPenBlock
	{
		/// <summary>
		/// Will initialize the block definitions.
		/// </summary>
		bool Initialize(XmlNode xmlBlockDef);

        /// <summary>
        /// Will allow the user to set a scaling factor that should be applied to rectangles.
        /// </summary>
        /// <param name="scalingFactor">Usually between .4 and .9</param>
        void SetScalingFactor(float scalingFactor);
		
		/// <summary>
		/// Returns the rectangle for the object.  The returned rectangle will also
		/// be adjusted if there is a font sizing issue, or the childBlocksSize is bigger.
		/// </summary>
		RectangleF GetDrawingSize(ref Graphics gr, RectangleF childBlocksSize, bool bClippedByParent, out bool bOutOfDrawingArea);

		/// <summary>
		/// Will draw the blocks to the specified region.
		/// </summary>
		void DrawBlock(ref Graphics gr, RectangleF rectDrawRegion, PointF offset);

        /// <summary>
        /// Before calculating the GetDrawingSize method is called, this method should be called.
        /// </summary>
        void StartSizeCalculation();
        /// <summary>
        /// After calculating the GetDrawingSize method is called, this method should be called.
        /// </summary>
        void StopSizeCalculation();

        /// <summary>
        /// Will add a new child to the block if allowed.
        /// </summary>
        /// <param name="block">Block to add.</param>
        /// <returns>True if block was added.</returns>
		bool AddChildBlock(IXmlPenBlock block);
        /// <summary>
        /// Return a child based on the index.
        /// </summary>
        /// <param name="index">The index of the child in the child collection.</param>
        /// <returns>An XmlPen bock or null.</returns>
		IXmlPenBlock GetChildBlock(int index);
        /// <summary>
        /// Returns the number of children contained in this block.
        /// </summary>
		int GetChildCount();
        /// <summary>
        /// Will remove a child block at the specified index.  The index is based on zero.
        /// </summary>
        void RemoveChildBlock(int index);

        /// <summary>
        /// Used to determine if the object has paged over to a new page or not.
        /// </summary>
        /// <returns>True if a new page is needed.</returns>
		bool IsNextPageAvailable();
	}
}
