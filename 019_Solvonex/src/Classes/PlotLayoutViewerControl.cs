/*
 * A Windows Forms sub-control that stands for one plot layout item (PlotObject) in a layout viewer
 * and lets the user rearrange items by dragging. A left press highlights the control and registers
 * it with the viewer form as the drag source. While the button is held, moves are forwarded to the
 * viewer. CanAcceptDrop on a target control uses the pointer position to work out a preview
 * rectangle and a new dock side, order, list and drag side, and writes them onto the viewer's
 * shared drag control. Release or loss of focus restores the colour and hands the drag and drop
 * controls to the viewer. When no drag is active, moving over an edge only changes the cursor; a
 * typed collection paints the controls in turn.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Collections;
using System.Drawing.Drawing2D;

using Solvonex.Objects;
using Solvonex.Design;
using Solvonex.Interfaces;
using Solvonex.Types;
using Solvonex.Delegates;


namespace Solvonex.Classes {
    [System.ComponentModel.DescriptionAttribute("Plot Layout Viewer Object")]
    public class PlotLayoutViewerControl : SubControlBase {
        
        #region Private Variables

        private PlotLayoutViewer m_ViewerForm;

        private PlotLayoutBase m_PlotObject;

        /// <summary>
        /// Back colour saved when a drag starts, so that mouse up can restore it after the yellow
        /// highlight.
        /// </summary>
        private Color m_StoredBackColor;

        /// <summary>
        /// Control under the pointer as drop target; mouse up passes it to the viewer form together
        /// with DragControl.
        /// </summary>
        private PlotLayoutViewerControl m_DropControl;

        /// <summary>
        /// Item being dragged; compared with DropObject and with this control's PlotObject to
        /// choose the kind of drop.
        /// </summary>
        private PlotLayoutBase m_DragObject;

        private PlotLayoutBase m_DropObject;

        /// <summary>
        /// This and the next three fields hold the target placement that the UpdateDragObject
        /// methods write onto the shared drag control; DoPaint on a drag control reads NewDockSide
        /// to rotate its label.
        /// </summary>
        private PlotLayoutDragSide m_NewDragSide;

        private AlignmentQuadSide m_NewDockSide;

        private int m_NewDockOrder;

        private PlotLayoutBaseCollection m_NewDockList;

        /// <summary>
        /// Set for the data view group; presses are then ignored, nothing is painted, and edge
        /// strips span the viewer's whole inside rectangle.
        /// </summary>
        private bool m_DataViewGroup;

        /// <summary>
        /// Set for the data view panel; a drop on any of its sides goes to order 0 of that side's
        /// list in ParentGroup.
        /// </summary>
        private bool m_DataViewPanel;

        /// <summary>
        /// Marks the preview control that follows a drag; its label rotation comes from
        /// NewDockSide, not from the item's own dock side.
        /// </summary>
        private bool m_IsDragControl;

        /// <summary>
        /// Group whose four side lists (left, right, top, bottom) hold the items; DockList and the
        /// panel and group cases pick from it.
        /// </summary>
        private PlotLayoutGroup m_ParentGroup;

        #endregion
        
        // Constructor
        public PlotLayoutViewerControl() {
            DoCreate();
        }

        #region Override Functions
        
        protected override void CreateObjects() {
            base.CreateObjects();
        }

        /// <summary>
        /// Sets default values when object creates.
        /// </summary>
        protected override void SetDefaults() {
            // After the base defaults, sets the control background and an etched border of
            // thickness 2 with no margin and an empty border colour.
            base.SetDefaults();
            BackColor = SystemColors.Control;

            Border.Style = BorderStyleControl.Etched;
            Border.Margin = 0;
            Border.ThicknessDesired = 2;
            Border.Color = Color.Empty;
        }

        #endregion

        /// <summary>
        /// Has the event-handler signature so it can be attached to PlotObject's BoundsChanged and
        /// BoundsClipChanged, which makes the control follow the item's rectangle.
        /// </summary>
        public void SetBounds(object sender, BoundsEventArgs e) {
            Bounds = e.Rectangle;
        }

        /// <summary>
        /// Removes SetBounds from both bounds events. Removal only works on the instance the
        /// handler was added to, so call this before PlotObject is replaced; PlotObject must not be
        /// null here.
        /// </summary>
        public void DisconnectBoundsUpdates() {
            PlotObject.BoundsChanged -= SetBounds;
            PlotObject.BoundsClipChanged -= SetBounds;
        }

        #region Public Properties

        public PlotLayoutViewer ViewerForm {
            get { return m_ViewerForm; }
            set { m_ViewerForm = value; }
        }

        public PlotLayoutBase PlotObject {
            get { return m_PlotObject; }
            set { m_PlotObject = value; }
        }

        public PlotLayoutGroup ParentGroup {
            get { return m_ParentGroup; }
            set { m_ParentGroup = value; }
        }

        public PlotLayoutViewerControl DropControl {
            get { return m_DropControl; }
            set { m_DropControl = value; }
        }

        public PlotLayoutBase DragObject {
            get { return m_DragObject; }
            set { m_DragObject = value; }
        }

        public PlotLayoutBase DropObject {
            get { return m_DropObject; }
            set { m_DropObject = value; }
        }

        public AlignmentQuadSide NewDockSide {
            get { return m_NewDockSide; }
            set { m_NewDockSide = value; }
        }

        public PlotLayoutDragSide NewDragSide {
            get { return m_NewDragSide; }
            set { m_NewDragSide = value; }
        }

        public int NewDockOrder {
            get { return m_NewDockOrder; }
            set { m_NewDockOrder = value; }
        }

        public PlotLayoutBaseCollection NewDockList {
            get { return m_NewDockList; }
            set { m_NewDockList = value; }
        }

        public bool DataViewGroup {
            get { return m_DataViewGroup; }
            set { m_DataViewGroup = value; }
        }

        public bool DataViewPanel {
            get { return m_DataViewPanel; }
            set { m_DataViewPanel = value; }
        }

        public bool IsDragControl {
            get { return m_IsDragControl; }
            set { m_IsDragControl = value; }
        }

        /// <summary>
        /// This and the following dock properties read PlotObject directly, so PlotObject must be
        /// set.
        /// </summary>
        public AlignmentQuadSide DockSide {
            get { return PlotObject.DockSide; }
        }

        public int DockOrder {
            get { return PlotObject.DockOrder; }
        }

        public bool DockLeft {
            get { return PlotObject.DockSide == AlignmentQuadSide.Left; }
        }

        public bool DockRight {
            get { return PlotObject.DockSide == AlignmentQuadSide.Right; }
        }

        public bool DockTop {
            get { return PlotObject.DockSide == AlignmentQuadSide.Top; }
        }

        public bool DockBottom {
            get { return PlotObject.DockSide == AlignmentQuadSide.Bottom; }
        }

        /// <summary>
        /// Vertical means docked at top or bottom; for example, DockTop gives DockVertical true and
        /// DockOrientation Vertical, and left or right docking gives Horizontal.
        /// </summary>
        public bool DockVertical {
            get { return (DockTop || DockBottom); }
        }

        public bool DockHorizontal {
            get { return (DockLeft || DockRight); }
        }

        public Orientation DockOrientation {
            get { if (DockVertical) { return Orientation.Vertical; } return Orientation.Horizontal; }
        }

        /// <summary>
        /// Returns the ParentGroup list for PlotObject's side; any side other than left, right or
        /// top falls through to ListBottom.
        /// </summary>
        public PlotLayoutBaseCollection DockList{
            get {
                if (PlotObject.DockLeft) { return ParentGroup.ListLeft; }
                if (PlotObject.DockRight) { return ParentGroup.ListRight; }
                if (PlotObject.DockTop) { return ParentGroup.ListTop; }
                return ParentGroup.ListBottom;
            }
        }

        /// <summary>
        /// The single preview control belongs to the viewer form, so every target writes its
        /// placement onto this same instance.
        /// </summary>
        public PlotLayoutViewerControl DragControl {
            get { return ViewerForm.DragControl; }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Does nothing without a PlotObject or for the group. Otherwise it marks the mouse active,
        /// so later moves are forwarded as drag moves and mouse up finishes the drag. It then saves
        /// the colour, shows a yellow highlight with a matching border, optionally takes focus, and
        /// registers this control with the viewer as the drag source.
        /// </summary>
        protected override void InternalOnMouseLeft(System.Windows.Forms.MouseEventArgs e, bool shouldFocus) {
            if (PlotObject == null) { return; }
            if (DataViewGroup) { return; }
            IsMouseActive = true;
            m_StoredBackColor = BackColor;
            BackColor = Color.Yellow;
            Border.Color = BackColor;
            if (shouldFocus) { Focus(); }
            ViewerForm.DoDragStart(this);

        }

        /// <summary>
        /// Until a press makes the mouse active, this only picks a cursor, using a 5-pixel band at
        /// the edges. For the group, vertical docking tests the top and bottom edges (SizeNS) and
        /// horizontal docking the left and right edges (SizeWE). Ordinary items use the reverse
        /// pairing: for example, a left-docked item with Top 100 and pointer Y 103 gets SizeNS.
        /// </summary>
        protected override void InternalOnMouseMove(System.Windows.Forms.MouseEventArgs e) {
            if (!IsMouseActive) {
                if (DataViewGroup) {
                    if (PlotObject.DockVertical && (e.Y < Top + 5)) {
                        ViewerForm.Cursor = Cursors.SizeNS;
                        return;
                    }
                    if (PlotObject.DockVertical && (e.Y > Bottom - 5)) {
                        ViewerForm.Cursor = Cursors.SizeNS;
                        return;
                    }
                    if (PlotObject.DockHorizontal && (e.X < Left + 5)) {
                        ViewerForm.Cursor = Cursors.SizeWE;
                        return;
                    }
                    if (PlotObject.DockHorizontal && (e.X > Right - 5)) {
                        ViewerForm.Cursor = Cursors.SizeWE;
                        return;
                    }
                    ViewerForm.Cursor = Cursors.Default;
                    return;
                }
                // The panel always shows the move cursor; ordinary items show it away from their
                // edges.
                if (DataViewPanel) {
                    ViewerForm.Cursor = Cursors.SizeAll;
                    return;
                }
                if (PlotObject.DockHorizontal && (e.Y < Top + 5)) {
                    ViewerForm.Cursor = Cursors.SizeNS;
                    return;
                }
                if (PlotObject.DockHorizontal && (e.Y > Bottom - 5)) {
                    ViewerForm.Cursor = Cursors.SizeNS;
                    return;
                }
                if (PlotObject.DockVertical && (e.X < Left + 5)) {
                    ViewerForm.Cursor = Cursors.SizeWE;
                    return;
                }
                if (PlotObject.DockVertical && (e.X > Right - 5)) {
                    ViewerForm.Cursor = Cursors.SizeWE;
                    return;
                }
                ViewerForm.Cursor = Cursors.SizeAll;
                return;
            }
            // Once a drag is active, every move goes to the viewer form with the pointer
            // coordinates.
            ViewerForm.DoDragOver(e.X, e.Y);
        }

        /// <summary>
        /// Acts only if a drag started on this control. It restores the saved colour and border,
        /// then passes the shared drag control and the current DropControl to the viewer.
        /// </summary>
        protected override void InternalOnMouseUp(System.Windows.Forms.MouseEventArgs e) {

            if (!IsMouseActive) { return; }
            BackColor = m_StoredBackColor;
            Border.Color = BackColor;
            ViewerForm.DoDragDrop(DragControl, DropControl);
        }

        /// <summary>
        /// Losing focus ends a drag the same way as releasing the button; passing null is harmless
        /// because InternalOnMouseUp never reads its argument.
        /// </summary>
        protected override void InternalOnLostFocus(LostFocusEventArgs e) {
            InternalOnMouseUp(null);
        }

        /// <summary>
        /// Builds a strip BlockSize wide along the left edge: for the group it spans the viewer's
        /// inside height, otherwise the control's own height.
        /// </summary>
        private void UpdateDragObjectLeft() {
            Rectangle rect;
            if (DataViewGroup) {
                rect = new Rectangle(Left, ViewerForm.InsideRectangle.Top, PlotLayoutBase.BlockSize, ViewerForm.InsideRectangle.Height);
            } else {
                rect = new Rectangle(Left, Top, PlotLayoutBase.BlockSize, Height);
            }
            // Shifting by a third of BlockSize makes the strip straddle the edge; with BlockSize
            // 12 it runs from Left-4 to Left+8. A data view target moves it one more pixel
            // outward.
            rect.Offset(-PlotLayoutBase.BlockSize / 3, 0);
            if(PlotObject is PlotDataView) {
                rect.Offset(-1,0);
            }
            DragControl.Bounds = rect;

            // Panel, or a vertically docked group: order 0 of the left list with drag side Lower.
            // Horizontally docked group, or an ordinary item: the target's own side, order and
            // list, with Higher when the target is left-docked and Lower otherwise.
            if (DataViewPanel) {
                DragControl.NewDockSide = AlignmentQuadSide.Left;
                DragControl.NewDockOrder = 0;
                DragControl.NewDragSide = PlotLayoutDragSide.Lower;
                DragControl.NewDockList = ParentGroup.ListLeft;
            } else if (DataViewGroup) {
                if (DockHorizontal) {
                    DragControl.NewDockSide = DockSide;
                    DragControl.NewDockOrder = DockOrder;
                    DragControl.NewDockList = DockList;
                    if (DockLeft) {
                        DragControl.NewDragSide = PlotLayoutDragSide.Higher;
                    } else {
                        DragControl.NewDragSide = PlotLayoutDragSide.Lower;
                    }
                } else {
                    DragControl.NewDockSide = AlignmentQuadSide.Left;
                    DragControl.NewDockOrder = 0;
                    DragControl.NewDragSide = PlotLayoutDragSide.Lower;
                    DragControl.NewDockList = ParentGroup.ListLeft;
                }
            } else {
                DragControl.NewDockSide = DockSide;
                DragControl.NewDockOrder = DockOrder;
                DragControl.NewDockList = DockList;
                if (DockLeft) {
                    DragControl.NewDragSide = PlotLayoutDragSide.Higher;
                } else {
                    DragControl.NewDragSide = PlotLayoutDragSide.Lower;
                }
            }
        }

        /// <summary>
        /// Mirror of UpdateDragObjectLeft at the right edge. The strip starts at Right minus a
        /// third of BlockSize, and a data view moves it one pixel further right. Drag sides are
        /// swapped: the right edge of a left-docked item gives Lower, any other gives Higher.
        /// </summary>
        private void UpdateDragObjectRight() {
            Rectangle rect;
            if (DataViewGroup) {
                rect = new Rectangle(Right, ViewerForm.InsideRectangle.Top, PlotLayoutBase.BlockSize, ViewerForm.InsideRectangle.Height);
            } else {
                rect = new Rectangle(Right, Top, PlotLayoutBase.BlockSize, Height);
            }
            rect.Offset(-PlotLayoutBase.BlockSize / 3, 0);
            if (PlotObject is PlotDataView) {
                rect.Offset(1, 0);
            }
            DragControl.Bounds = rect;

            if (DataViewPanel) {
                DragControl.NewDockSide = AlignmentQuadSide.Right;
                DragControl.NewDockOrder = 0;
                DragControl.NewDragSide = PlotLayoutDragSide.Lower;
                DragControl.NewDockList = ParentGroup.ListRight;
            } else if (DataViewGroup) {
                if (DockHorizontal) {
                    DragControl.NewDockSide = DockSide;
                    DragControl.NewDockOrder = DockOrder;
                    DragControl.NewDockList = DockList;
                    if (DockLeft) {
                        DragControl.NewDragSide = PlotLayoutDragSide.Lower;
                    } else {
                        DragControl.NewDragSide = PlotLayoutDragSide.Higher;
                    }
                } else {
                    DragControl.NewDockSide = AlignmentQuadSide.Right;
                    DragControl.NewDockOrder = 0;
                    DragControl.NewDragSide = PlotLayoutDragSide.Lower;
                    DragControl.NewDockList = ParentGroup.ListRight;
                }
            } else {
                DragControl.NewDockSide = DockSide;
                DragControl.NewDockOrder = DockOrder;
                DragControl.NewDockList = DockList;
                if (DockLeft) {
                    DragControl.NewDragSide = PlotLayoutDragSide.Lower;
                } else {
                    DragControl.NewDragSide = PlotLayoutDragSide.Higher;
                }
            }
        }

        /// <summary>
        /// Same scheme as the left edge, laid along the top using width. Group strips span the
        /// viewer's inside width, the group case tests vertical docking, and the top edge of a
        /// top-docked item gives Higher.
        /// </summary>
        private void UpdateDragObjectTop() {
            Rectangle rect;
            if (DataViewGroup) {
                rect = new Rectangle(ViewerForm.InsideRectangle.Left, Top, ViewerForm.InsideRectangle.Width, PlotLayoutBase.BlockSize);
            } else {
                rect = new Rectangle(Left, Top, Width, PlotLayoutBase.BlockSize);
            }
            rect.Offset(0, -PlotLayoutBase.BlockSize / 3);
            if (PlotObject is PlotDataView) {
                rect.Offset(0, -1);
            }
            DragControl.Bounds = rect;

            if (DataViewPanel) {
                DragControl.NewDockSide = AlignmentQuadSide.Top;
                DragControl.NewDockOrder = 0;
                DragControl.NewDragSide = PlotLayoutDragSide.Lower;
                DragControl.NewDockList = ParentGroup.ListTop;
            } else if (DataViewGroup) {
                if (DockVertical) {
                    DragControl.NewDockSide = DockSide;
                    DragControl.NewDockOrder = DockOrder;
                    DragControl.NewDockList = DockList;
                    if (DockTop) {
                        DragControl.NewDragSide = PlotLayoutDragSide.Higher;
                    } else {
                        DragControl.NewDragSide = PlotLayoutDragSide.Lower;
                    }
                } else {
                    DragControl.NewDockSide = AlignmentQuadSide.Top;
                    DragControl.NewDockOrder = 0;
                    DragControl.NewDragSide = PlotLayoutDragSide.Lower;
                    DragControl.NewDockList = ParentGroup.ListTop;
                }
            } else {
                DragControl.NewDockSide = DockSide;
                DragControl.NewDockOrder = DockOrder;
                DragControl.NewDockList = DockList;
                if (DockTop) {
                    DragControl.NewDragSide = PlotLayoutDragSide.Higher;
                } else {
                    DragControl.NewDragSide = PlotLayoutDragSide.Lower;
                }
            }
        }

        /// <summary>
        /// Mirror of the top edge. The strip still shifts up by a third of BlockSize so it
        /// straddles Bottom, and the bottom edge of a top-docked item gives Lower, any other
        /// Higher.
        /// </summary>
        private void UpdateDragObjectBottom() {
            Rectangle rect;
            if (DataViewGroup) {
                rect = new Rectangle(ViewerForm.InsideRectangle.Left, Bottom, ViewerForm.InsideRectangle.Width, PlotLayoutBase.BlockSize);
            } else {
                rect = new Rectangle(Left, Bottom, Width, PlotLayoutBase.BlockSize);
            }
            rect.Offset(0, -PlotLayoutBase.BlockSize / 3);
            if (PlotObject is PlotDataView) {
                rect.Offset(0, 1);
            }
            DragControl.Bounds = rect;

            if (DataViewPanel) {
                DragControl.NewDockSide = AlignmentQuadSide.Bottom;
                DragControl.NewDockOrder = 0;
                DragControl.NewDragSide = PlotLayoutDragSide.Lower;
                DragControl.NewDockList = ParentGroup.ListBottom;
            } else if (DataViewGroup) {
                if (DockVertical) {
                    DragControl.NewDockSide = DockSide;
                    DragControl.NewDockOrder = DockOrder;
                    DragControl.NewDockList = DockList;
                    if (DockTop) {
                        DragControl.NewDragSide = PlotLayoutDragSide.Lower;
                    } else {
                        DragControl.NewDragSide = PlotLayoutDragSide.Higher;
                    }
                } else {
                    DragControl.NewDockSide = AlignmentQuadSide.Bottom;
                    DragControl.NewDockOrder = 0;
                    DragControl.NewDragSide = PlotLayoutDragSide.Lower;
                    DragControl.NewDockList = ParentGroup.ListBottom;
                }
            } else {
                DragControl.NewDockSide = DockSide;
                DragControl.NewDockOrder = DockOrder;
                DragControl.NewDockList = DockList;
                if (DockTop) {
                    DragControl.NewDragSide = PlotLayoutDragSide.Lower;
                } else {
                    DragControl.NewDragSide = PlotLayoutDragSide.Higher;
                }
            }
        }

        /// <summary>
        /// Stacking onto the target: the preview covers the whole target and takes its dock order
        /// and list.
        /// </summary>
        private void UpdateDragObjectStacked() {
            DragControl.Bounds = Bounds;
            DragControl.NewDragSide = PlotLayoutDragSide.Stack;
            DragControl.NewDockOrder = DockOrder;
            DragControl.NewDockList = DockList;
        }

        /// <summary>
        /// Chosen by UpdateDragObject when LayoutMatches holds; it sets only the bounds and the
        /// StackSwap drag side.
        /// </summary>
        private void UpdateDragObjectSwapStacked() {
            DragControl.Bounds = Bounds;
            DragControl.NewDragSide = PlotLayoutDragSide.StackSwap;
        }

        /// <summary>
        /// Two items match when dock order, dock side and the data-view docking flag agree. Items
        /// not docked to a data view need nothing more; for example, two undocked items at order 1
        /// on the left match.
        /// </summary>
        private bool LayoutMatches(PlotLayoutBase object1, PlotLayoutBase object2) {
            if (object1.DockOrder != object2.DockOrder) {
                return false;
            }
            if (object1.DockSide != object2.DockSide) {
                return false;
            }
            if (object1.DocksToDataView != object2.DocksToDataView) {
                return false;
            }
            if (!object1.DocksToDataView && !object2.DocksToDataView) {
                return true;
            }

            // Reached only when both items dock to a data view; they are then read as dockable
            // data view objects and must also name the same data view.
            PlotLayoutDockableDataView view1 = object1 as PlotLayoutDockableDataView;
            PlotLayoutDockableDataView view2 = object2 as PlotLayoutDockableDataView;
            if (view1.DockDataViewName != view2.DockDataViewName) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Picks which edge update to run for point (x, y). On a data view target it tests four
        /// triangles built over Bounds, in the order left, right, top, bottom; a point in none of
        /// them leaves the drag control unchanged.
        /// </summary>
        private void UpdateDragObject(int x, int y) {
            if (PlotObject is PlotDataView) {
                if (HitTest.Contains(x, y, Shapes.Triangle(Bounds, AlignmentQuadSide.Left))){
                    UpdateDragObjectLeft();
                } else if (HitTest.Contains(x, y, Shapes.Triangle(Bounds, AlignmentQuadSide.Right))) {
                    UpdateDragObjectRight();
                } else if (HitTest.Contains(x, y, Shapes.Triangle(Bounds, AlignmentQuadSide.Top))) {
                    UpdateDragObjectTop();
                } else if (HitTest.Contains(x, y, Shapes.Triangle(Bounds, AlignmentQuadSide.Bottom))) {
                    UpdateDragObjectBottom();
                }
            } else {
                // A dragged data view uses halves across the docking direction: a horizontal
                // target with Left 0 and Width 80 sends x 30 (below 40) to the left edge.
                if (DragObject is PlotDataView) {
                    if (DockHorizontal) {
                        if (x < Left + Width / 2) {
                            UpdateDragObjectLeft();
                        } else {
                            UpdateDragObjectRight();
                        }
                    } else {
                        if (y < Top + Height / 2) {
                            UpdateDragObjectTop();
                        } else {
                            UpdateDragObjectBottom();
                        }
                    }
                } else {
                    // Other drags use thirds, with integer division: for Width 90 at Left 0, x
                    // below 30 goes left, x above 60 goes right, and the middle stacks, or swaps
                    // when LayoutMatches.
                    if (DockHorizontal) {
                        if (x < Left + Width / 3) {
                            UpdateDragObjectLeft();
                        } else if (x > Left + 2 * Width / 3) {
                            UpdateDragObjectRight();
                        } else {
                            if (LayoutMatches(PlotObject, DragObject)) {
                                UpdateDragObjectSwapStacked();
                            } else {
                                UpdateDragObjectStacked();
                            }
                        }
                    } else {
                        if (y < Top + Height / 3) {
                            UpdateDragObjectTop();
                        } else if (y > Top + 2 * Height / 3) {
                            UpdateDragObjectBottom();
                        } else {
                            if (LayoutMatches(PlotObject, DragObject)) {
                                UpdateDragObjectSwapStacked();
                            } else {
                                UpdateDragObjectStacked();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rejects a drag onto the object being dragged. Otherwise it first updates the preview for
        /// (x, y), then applies ordered rules where the first match wins. Data views are accepted
        /// by the group and rejected on axes, data views and items docked to a data view. Axes are
        /// rejected when this control is the group, accepted on data views, and rejected on items
        /// not docked to a data view. Everything else is accepted. DropControl must be set when a
        /// data view is dragged.
        /// </summary>
        public bool CanAcceptDrop(PlotLayoutViewerControl value, int x, int y) {
            if (DragObject == DropObject) { return false; }

            UpdateDragObject(x, y);
            if (DragObject is PlotDataView && DropControl.DataViewGroup) { return true; }
            if (DragObject is PlotDataView && DropObject is PlotAxis) { return false; }
            if (DragObject is PlotDataView && DropObject is PlotDataView) { return false; }
            if (DragObject is PlotDataView && DropObject.DocksToDataView) { return false; }
            if (DragObject is PlotAxis && DataViewGroup) { return false; }
            if (DragObject is PlotAxis && DropObject is PlotDataView) { return true; }
            if (DragObject is PlotAxis && !DropObject.DocksToDataView) { return false; }
            return true;
        }

        #endregion

        /// <summary>
        /// Draws PlotObject's ToString centred in InnerRectangle; nothing is drawn for the group or
        /// without an object. Left-docked text is rotated Right, right-docked text Left, and other
        /// text is unrotated. The drag control uses NewDockSide, so the preview label matches the
        /// target side.
        /// </summary>
        protected override void DoPaint(PaintArgs p) {
            if (DataViewGroup) { return; }
            if (PlotObject == null) { return; }

            string name = PlotObject.ToString();
            Rectangle r = InnerRectangle;
            DrawStringFormat format = DrawStringFormat.GenericDefault;
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;
            if (!IsDragControl) {
                if (DockLeft) {
                    p.DrawRotatedText(name, Font, ForeColor, r, TextRotation.Right, format);
                } else if (DockRight) {
                    p.DrawRotatedText(name, Font, ForeColor, r, TextRotation.Left, format);
                } else {
                    p.DrawRotatedText(name, Font, ForeColor, r, TextRotation.Normal, format);
                }
            } else {
                if (NewDockSide == AlignmentQuadSide.Left) {
                    p.DrawRotatedText(name, Font, ForeColor, r, TextRotation.Right, format);
                } else if (NewDockSide == AlignmentQuadSide.Right) {
                    p.DrawRotatedText(name, Font, ForeColor, r, TextRotation.Left, format);
                } else {
                    p.DrawRotatedText(name, Font, ForeColor, r, TextRotation.Normal, format);
                }
            }
        }
    }

    /// <summary>
    /// Typed list of viewer controls; both constructors enable editing, and the parameterless one
    /// has no owning component.
    /// </summary>
    public class PlotLayoutViewerControlCollection : CollectionBase {
        public PlotLayoutViewerControlCollection() : base(null) { AllowEdit = true; }
        public PlotLayoutViewerControlCollection(IComponentBase componentBase) : base(componentBase) { AllowEdit = true; }

        public PlotLayoutViewerControl this[int index] {
            get { return(List[index] as PlotLayoutViewerControl); }
            set { List[index] = value; }
        }

        /// <summary>
        /// Copies into a typed array through the non-generic ICollection.CopyTo.
        /// </summary>
        public void CopyTo(PlotLayoutViewerControl[] array, int index) {
            ((ICollection)this).CopyTo(array, index);
        }

        public int Add(PlotLayoutViewerControl value) {
            return List.Add(value);
        }

        public void Insert(int index, PlotLayoutViewerControl value) {
            List.Insert(index, value);
        }

        public void Remove(PlotLayoutViewerControl value) {
            List.Remove(value);
        }

        public int IndexOf(PlotLayoutViewerControl value) {
            return List.IndexOf(value);
        }

        public bool Contains(PlotLayoutViewerControl value) {
            return List.Contains(value);
        }

        /// <summary>
        /// Paints each item in list order by calling its OnPaint with the same paint arguments.
        /// </summary>
        public void Paint(PaintArgs p) {
            foreach (ISubControlBase item in this) {
                item.OnPaint(p);
            }
        }
    }
}
