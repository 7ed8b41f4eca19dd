using System;
using System.Xml;
using System.Collections;
using System.Drawing;
using System.Runtime.InteropServices;

namespace JalleRex.Classes.XmlPen.Blocks
{
    /// <summary>
    /// Represents a floating panel block
    /// </summary>
    [ComVisible(false)]
    public class clsBlockFloatingPanel : clsBlockBase
    {
        #region Constructor

        /// <summary>
        /// Class constructor
        /// </summary>
        public clsBlockFloatingPanel()
        {
        }

        #endregion

        #region Members

        private enumDockingType m_DockingType = enumDockingType.Left;
        private enumVerticalDockingType m_VerticalDockingType = enumVerticalDockingType.Normal;

        #endregion

        #region Public methods

        /// <summary>
        /// Releases resources
        /// </summary>
        public void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// Gets the type of the block
        /// </summary>
        public override enumBlockType Type
        {
            get { return enumBlockType.FloatingPanel; }
        }

        /// <summary>
        /// Gets the docking type value of the block
        /// </summary>
        public enumDockingType DockingType
        {
            get { return this.m_DockingType; }
        }

        /// <summary>
        /// Gets the vertical docking type of the block
        /// </summary>
        public enumVerticalDockingType VerticalDockingType
        {
            get { return this.m_VerticalDockingType; }
        }

        /// <summary>
        /// Initializes the block
        /// </summary>
        /// <param name="xmlBlockDef">Specifies the block definition node</param>
        /// <returns>bool</returns>
        public override bool Initialize(XmlNode xmlBlockDef)
        {
            bool bAutoSizeX = base.Initialize(xmlBlockDef);

            // A width of 0 with auto width would give a zero-wide start area, so 100 is used as
            // the starting width and fixed DX coordinates are turned off.
            if (this.m_AutosizeX && this.m_Position.Width == 0)
            {
                this.m_Position.Width = 100;
                this.m_bUseFixedCoordinatesDX = false;
            }

            XmlNode xmlParameters = clsXml.GetNode("Parameters/Coordinates", xmlBlockDef);
            if (xmlParameters != null)
            {
                // A missing attribute gives an empty string. Parsing it fails, and the docking
                // falls back to Left (vertical docking falls back to Normal).
                string strDockingType = clsXml.GetAttribute(xmlParameters, "docking", "");
                initDockingType(strDockingType);

                strDockingType = clsXml.GetAttribute(xmlParameters, "verticaldocking", "");
                initVerticalDockingType(strDockingType);
            }

            return bAutoSizeX;
        }

        /// <summary>
        /// Gets the drawing region
        /// </summary> 
        /// <param name="gr">Specifies the graphics device object</param> 
        /// <param name="childBlocksSize">Specifies the size rectangle of the child blocks</param> 
        /// <param name="bClippedByParent">Specifies if the block was clipped by parent block</param> 
        /// <param name="bOutOfDrawingArea">Specifies if the block is out of drawing area</param>
        /// <returns>RectangleF</returns>
        public override RectangleF GetDrawingSize(ref Graphics gr, RectangleF childBlocksSize, bool bClippedByParent, out bool bOutOfDrawingArea)
        {
            ArrayList arrChildRects = null;
            RectangleF rect = RectangleF.Empty;

            rect = this.getRectangle(ref arrChildRects, ref gr, childBlocksSize, bClippedByParent, out bOutOfDrawingArea);

            return rect;
        }

        /// <summary> 
        /// Draws the block
        /// </summary> 
        /// <param name="gr">Specifies the graphics device</param>
        /// <param name="rectDrawRegion">Specifies the drawing region</param> 
        /// <param name="offset">Specifies the offset</param>
        public override void DrawBlock(ref Graphics gr, RectangleF rectDrawRegion, PointF offset)
        {
            this.doDraw(ref gr, rectDrawRegion, offset);
        }

        /// <summary>
        /// Determines if the block is a container (in terms of data) for other blocks
        /// </summary>
        /// <returns>bool</returns>
        public override bool IsContainer()
        {
            return true;
        }

        /// <summary>
        /// Adds child block
        /// </summary>
        /// <param name="block">the child block</param>
        /// <returns>bool</returns>
        public override bool AddChildBlock(IXmlPenBlock block)
        {
            bool bRes = false;

            // Group panels are refused outright, and the result stays false.
            if (((clsBlockBase)block).Type == enumBlockType.TwoColumnGroupPanel
                || ((clsBlockBase)block).Type == enumBlockType.GroupPanel)
            {
                return bRes;
            }

            // The first child may be any allowed block. A second one is accepted only if it is a
            // floating panel and the single existing child is also one, so a panel holds at most
            // two children.
            if (m_Childs.Count == 0)
            {
                bRes = base.AddChildBlock(block);
            }
            else
            {
                if (((clsBlockBase)block).Type == enumBlockType.FloatingPanel)
                {
                    if (m_Childs.Count == 1 && ((clsBlockBase)m_Childs[0]).Type ==
                            enumBlockType.FloatingPanel)
                        bRes = base.AddChildBlock(block);
                }
            }

            return bRes;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Initializes the docking type of the block
        /// </summary>
        /// <param name="strDockingType">Specifies the docking type</param>
        private void initDockingType(string strDockingType)
        {
            this.m_DockingType = enumDockingType.Left;

            try
            {
                // Parsing is case-sensitive, so "left" does not match Left. Any text that fails to
                // parse leaves the default set just above, because the exception is swallowed.
                this.m_DockingType = (enumDockingType)Enum.Parse(typeof(enumDockingType), strDockingType, false);
            }
            catch { }
        }

        /// <summary>
        /// Initializes the vertical docking type of the block
        /// </summary>
        /// <param name="strDockingType">Specifies the docking type</param>
        private void initVerticalDockingType(string strDockingType)
        {
            this.m_VerticalDockingType = enumVerticalDockingType.Normal;

            try
            {
                this.m_VerticalDockingType = (enumVerticalDockingType)Enum.Parse(typeof(enumVerticalDockingType), strDockingType, false);
            }
            catch { }
        }

        /// <summary>
        /// Gets the drawing rectangle
        /// </summary>
        /// <param name="arrChildRects">Specifies the child rectangles</param>
        /// <param name="gr">Specifies the graphics device object</param>
        /// <param name="parentBlock">Specifies the drawing rectangle of the parent block</param>
        /// <param name="bClippedByParent">Specifies if the block is clipped by parent block</param>
        /// <param name="bOutOfDrawingArea">Specifies if the block is out of the drawing area</param>
        /// <returns>RectangleF</returns>
        private RectangleF getRectangle(ref ArrayList arrChildRects, ref Graphics gr, RectangleF parentBlock, bool bClippedByParent, out bool bOutOfDrawingArea)
        {
            arrChildRects = null;
            RectangleF rect = RectangleF.Empty;

            if (this.isFloatingLayout())
            {
                rect = this.getFloatingRectangle(ref arrChildRects, ref gr, parentBlock, bClippedByParent, out bOutOfDrawingArea);
            }
            else
            {
                rect = this.getFixedRectangle(ref arrChildRects, ref gr, parentBlock, bClippedByParent, out bOutOfDrawingArea);
            }

            return rect;
        }

        /// <summary>
        /// Determines whether the panel has floating layout (true), or has fixed layout (false)
        /// </summary>
        /// <returns>bool</returns>
        private bool isFloatingLayout()
        {
            bool bRes = false;
            // The layout is floating only with two or more children. With zero or one child the
            // fixed path is used, and it handles an empty list.
            if (this.m_Childs.Count > 1)
            {
                bRes = true;
            }

            return bRes;
        }

        /// <summary>
        /// Gets the drawing rectangle of the fixed layout
        /// </summary>
        /// <param name="arrChildRects">Specifies the child rectangles</param>
        /// <param name="gr">Specifies the graphics device object</param>
        /// <param name="parentBlock">Specifies the drawing rectangle of the parent block</param>
        /// <param name="bClippedByParent">Specifies if the block is clipped by parent block</param>
        /// <param name="bOutOfDrawingArea">Specifies if the block is out of the drawing area</param>
        /// <returns>RectangleF</returns>
        private RectangleF getFixedRectangle(ref ArrayList arrChildRects, ref Graphics gr, RectangleF parentBlock,
                bool bClippedByParent, out bool bOutOfDrawingArea)
        {
            bool bExtendsBeyondParentX = false; //indicates if the block extend beyond parent block on x axis
            bool bAllowAutosize = false;
            arrChildRects = new ArrayList();

            bOutOfDrawingArea = false;
            RectangleF rect = RectangleF.Empty;
            rect = this.executeResizing(parentBlock, false, out bAllowAutosize); //get drawing region 

            #region Child drawing

            //fixed presentation panel contains only one child and the one is another panel
            if (this.m_Childs.Count > 0)
            {
                clsBlockBase child = (clsBlockBase)this.m_Childs[0];

                #region Call recursive drawing

                // The child is given this panel's data set before it is measured, so its size can
                // depend on the data.
                if (this.m_DataSet != null)
                    child.InitDataSet(ref this.m_DataSet);

                RectangleF rectForDrawing = rect;

                // When auto width may not be applied, the child is still measured against an area
                // reaching to the parent's right edge. A right-docked panel is given the whole
                // parent width, so the child can report its natural width.
                if (this.m_AutosizeX && !bAllowAutosize)
                {
                    if (this.m_DockingType != enumDockingType.Right)
                    {
                        rect.Width = rect.Width + parentBlock.Right - rect.Right;
                    }
                    else
                    {
                        rect.X = parentBlock.X;
                        rect.Width = parentBlock.Width;
                    }
                }
                RectangleF childRect = child.GetDrawingSize(ref gr, rect, bClippedByParent, out bExtendsBeyondParentX);

                if (this.m_AutosizeX && !bAllowAutosize)
                {
                    // The panel's own rectangle is put back after measuring. A right-docked child
                    // is then moved so its right edge lines up with the panel's right edge.
                    rect = rectForDrawing;

                    if (this.m_DockingType == enumDockingType.Right)
                    {
                        childRect.X = rectForDrawing.Right - childRect.Width;
                    }
                }

                //save values for drawing
                arrChildRects.Add(childRect);

                #endregion

                #region Calculate height

                if (this.m_AutosizeY)
                {
                    // Auto height stretches the bottom to the child's bottom. Example: panel Y=10,
                    // H=20 and child bottom 90 give H=80.
                    rect.Height = rect.Height + childRect.Bottom - rect.Bottom;
                }
                #endregion

                #region Calculate width

                if (this.m_AutosizeX)
                {
                    if (this.m_DockingType != enumDockingType.Right)
                    {
                        if (rect.Right < childRect.Right)
                        {
                            bExtendsBeyondParentX = true;
                        }
                    }
                    else
                    {
                        if (rect.X > childRect.X)
                        {
                            bExtendsBeyondParentX = true;
                        }
                    }
                }

                if (bExtendsBeyondParentX && this.m_AutosizeX)
                {
                    if (!bClippedByParent)
                    {
                        if (this.m_DockingType != enumDockingType.Right)
                        {
                            // Auto width grows the panel to cover the child. On the right-docked
                            // side the left edge moves instead, so the right edge stays anchored.
                            rect.Width = rect.Width + childRect.Right - rect.Right;
                        }
                        else
                        {
                            rect.X = childRect.X;
                            rect.Width = childRect.Width;
                        }
                    }

                    // The panel cannot grow by itself here, so the overflow is passed up to the
                    // caller.
                    if (!bAllowAutosize)
                        bOutOfDrawingArea = true;
                }
                else
                {
                    if (bAllowAutosize)
                    {
                        if (this.m_DockingType != enumDockingType.Right)
                        {
                            // The children fit and autosize is allowed, so the panel shrinks to
                            // the child's width. A right-docked panel keeps its right edge.
                            rect.Width = rect.Width - (rect.Right - childRect.Right);
                        }
                        else
                        {
                            rect.X = rect.Right - childRect.Width;
                            rect.Width = childRect.Width;
                        }
                    }
                }
                #endregion
            }
            #endregion

            // Any result that leaves the area the panel's own position allows within the parent is
            // reported as out of drawing area.
            if (!this.recalculateDrawingRegion(this.m_Position, parentBlock, false).Contains(rect))
            {
                bOutOfDrawingArea = true;
            }

            return rect;
        }

        /// <summary>
        /// Gets the drawing rectangle of the floating layout
        /// </summary>
        /// <param name="arrChildRects">Specifies the child rectangles</param>
        /// <param name="gr">Specifies the graphics device object</param>
        /// <param name="parentBlock">Specifies the drawing rectangle of the parent block</param>
        /// <param name="bClippedByParent">Specifies if the block is clipped by parent block</param>
        /// <param name="bOutOfDrawingArea">Specifies if the block is out of the drawing area</param>
        /// <returns>RectangleF</returns>
        private RectangleF getFloatingRectangle(ref ArrayList arrChildRects, ref Graphics gr, RectangleF parentBlock, bool bClippedByParent, out bool bOutOfDrawingArea)
        {
            RectangleF rect = RectangleF.Empty;
            bool bAllowAutosize = false;
            arrChildRects = new ArrayList();

            rect = this.executeResizing(parentBlock, false, out bAllowAutosize); //get drawing region
            bOutOfDrawingArea = false;

            //save drawing rectangle
            RectangleF rectForDrawing = rect;

            #region Get the childs

            ArrayList arrLeft = new ArrayList();
            ArrayList arrRight = new ArrayList();
            ArrayList arrFill = new ArrayList();

            for (int i = 0; i < this.m_Childs.Count; i++)
            {
                // Every child is cast to a floating panel. AddChildBlock allows a second child
                // only when both children are floating panels, so this cast holds in floating
                // layout.
                clsBlockFloatingPanel panel = (clsBlockFloatingPanel)this.m_Childs[i];

                switch (panel.DockingType)
                {
                    case enumDockingType.Left:
                        // Left-docked panels are collected in arrRight and right-docked ones in
                        // arrLeft. arrRight is then passed as the left-docking argument of
                        // processChildLayout, so each group still reaches the pass for its own
                        // docking.
                        arrRight.Add(panel);
                        break;

                    case enumDockingType.Right:
                        arrLeft.Add(panel);
                        break;

                    case enumDockingType.Fill:
                        arrFill.Add(panel);
                        break;
                }
            }

            clsBlockFloatingPanel[] blocksLeft = (clsBlockFloatingPanel[])arrLeft.ToArray(typeof(clsBlockFloatingPanel));
            clsBlockFloatingPanel[] blocksRight = (clsBlockFloatingPanel[])arrRight.ToArray(typeof(clsBlockFloatingPanel));
            clsBlockFloatingPanel[] blocksFill = (clsBlockFloatingPanel[])arrFill.ToArray(typeof(clsBlockFloatingPanel));

            #endregion

            #region Draw childs

            //first draw the child docked left
            this.processChildLayout(ref gr, ref arrChildRects, blocksRight,
                        blocksLeft, blocksFill, enumDockingType.Left, ref rectForDrawing, rect, bAllowAutosize);

            //draw the child docked right
            this.processChildLayout(ref gr, ref arrChildRects, blocksRight, blocksLeft, blocksFill,
                        enumDockingType.Right, ref rectForDrawing, rect, bAllowAutosize);

            //draw the fill children
            this.processChildLayout(ref gr, ref arrChildRects, blocksRight, blocksLeft, blocksFill,
                        enumDockingType.Fill, ref rectForDrawing, rect, bAllowAutosize);

            #endregion

            #region Calculate height

            //final rectangle 
            RectangleF rectangle = (RectangleF)arrChildRects[0];

            for (int i = 1; i < arrChildRects.Count; i++)
            {
                rectangle = RectangleF.Union(rectangle, (RectangleF)arrChildRects[i]);
            }

            if (this.m_AutosizeY)
            {
                // With auto height the panel takes the vertical extent of the union of its
                // children, including their top.
                rect.Height = rectangle.Height;
                rect.Y = rectangle.Y;
            }
            #endregion

            #region Calculate width
            
            bool bExtendsBeyondParentX = false;
            if (this.m_AutosizeX && !rect.Contains(rectangle))
            {
                bExtendsBeyondParentX = true;
            }

            if (bExtendsBeyondParentX && this.m_AutosizeX)
            {
                if (!bClippedByParent)
                {
                    // The width grows to reach the rightmost child edge. This does not happen when
                    // the parent clips the panel, but the overflow is still reported below.
                    rect.Width = rect.Width + rectangle.Right - rect.Right;
                }

                if (!bAllowAutosize)
                    bOutOfDrawingArea = true;
            }
            else
            {
                if (bAllowAutosize)
                {
                    // When autosize is allowed and the children fit, the panel shrinks to the
                    // horizontal extent of its children.
                    rect.X = rectangle.X;
                    rect.Width = rectangle.Width;
                }
            }
            #endregion

            return rect;
        }

        private void processVerticalDocking(clsBlockFloatingPanel block, ref RectangleF rectBlock, RectangleF rectBlockRef)
        {
            if (block.VerticalDockingType == enumVerticalDockingType.Bottom)
            {
                // With Bottom docking the child sits on the bottom edge of the reference area.
                // Example: area bottom 400 and child height 60 give Y=340.
                rectBlock.Y = rectBlockRef.Bottom - rectBlock.Height;
            }
        }

        private void processChildLayout(ref Graphics gr, ref ArrayList arrChildRects,
            clsBlockFloatingPanel[] blocksDockingLeft,
            clsBlockFloatingPanel[] blocksDockingRight,
                            clsBlockFloatingPanel[] blocksDockingFill,  
                                enumDockingType dockingType,
                                ref RectangleF rectBlock, RectangleF rectBlockRef, bool bAllowAutosize)
        {
            clsBlockFloatingPanel[] blocks = null;

            #region Get the blocks

            if (dockingType == enumDockingType.Fill)
                blocks = blocksDockingFill;

            if (dockingType == enumDockingType.Left)
                blocks = blocksDockingLeft;

            if (dockingType == enumDockingType.Right)
                    blocks = blocksDockingRight;
            #endregion

            #region Draw

            foreach (clsBlockFloatingPanel child in blocks)
            {
                if (child == null)
                    continue;

                //paint data
                if (this.m_DataSet != null)
                    child.InitDataSet(ref this.m_DataSet);

                //draw each panel regarding its docking option
                bool bExtendsBeyondParentX = false;
                RectangleF rectDrawingChild = RectangleF.Empty;
                if (child.DockingType == enumDockingType.Fill)
                {
                    //if the panel is with fill mode - then
                    //set panel drawing rectangle dimensions  
                    RectangleF rectRef = rectBlockRef;
                    // The fill area is trimmed against the first rectangle recorded in this list
                    // so far. When the list holds no entry, the area is left untrimmed.
                    if (arrChildRects.Count > 0)
                    {
                        RectangleF dockingLeftRect = (RectangleF)arrChildRects[0];
                        this.setFillRect(ref rectRef, dockingLeftRect, child);
                    }

                    //draw it
                    rectDrawingChild = child.GetDrawingSize(ref gr, rectRef, true, out bExtendsBeyondParentX);
                }
                else
                    rectDrawingChild = child.GetDrawingSize(ref gr, rectBlockRef, false, out bExtendsBeyondParentX);

                if (child.DockingType == enumDockingType.Left)
                {
                    if (rectBlock.Right < rectDrawingChild.Right)
                    {
                        if (bAllowAutosize)
                            rectBlock.Width = rectDrawingChild.Right - rectBlock.X;
                    }

                    //set drawing position
                    RectangleF rectBlockRefOld = rectBlockRef;
                    // A left child takes the current left edge, and the free area moves right by
                    // its width. Example: free X=0, W=300 and a child of W=100 leave X=100, W=200.
                    rectDrawingChild.X = rectBlock.X;
                    rectBlock.X = rectBlock.X
                                        + rectDrawingChild.Width;
                    rectBlock.Width = rectBlock.Width - rectDrawingChild.Width;
                    rectBlockRef.X = rectBlockRef.X + rectDrawingChild.Width;
                    rectBlockRef.Width = rectBlockRef.Width - rectDrawingChild.Width;

                    // A left child that overflows is checked against the right-docked children.
                    // They are laid out on a copy, so the real free area is not changed. If any of
                    // them overlaps the left child, the free area drops below that child.
                    if (bExtendsBeyondParentX)
                    {
                        //look at the docking right controls
                        // 1) if they intersect with the drawn panel
                        //      then exit,
                        // 2) else
                        //      go down with drawning
                        bool bIntersectsWithRight = false;
                        ArrayList arrRightRects = new ArrayList();
                        RectangleF rectBlockForCalc = rectBlock; //rect to provide and caclulate with
                        processChildLayout(ref gr, ref arrRightRects, blocksDockingLeft,
                                            blocksDockingRight, blocksDockingFill,
                            enumDockingType.Right, ref rectBlockForCalc, rectBlockRefOld, bAllowAutosize);

                        for (int i = 0; i < arrRightRects.Count; i++)
                        {
                            rectBlockForCalc = (RectangleF)arrRightRects[i];

                            if (rectDrawingChild.IntersectsWith(rectBlockForCalc))
                            {
                                bIntersectsWithRight = true;
                                break;
                            }
                        }

                        if (bIntersectsWithRight)
                        {
                            rectBlock.Y = rectDrawingChild.Bottom;
                        }
                    }
                }

                #region Docking Right

                if (child.DockingType == enumDockingType.Right)
                {
                    if (rectBlock.X > rectDrawingChild.X)
                    {
                        if (bAllowAutosize)
                        {
                            // If the child reaches left of the free area and autosize is allowed,
                            // the area widens to the left to include it. Example: area X=50, W=200
                            // and child X=20 give X=20, W=230.
                            rectBlock.Width = rectBlock.Width + (rectBlock.X - rectDrawingChild.X);
                            rectBlock.X = rectDrawingChild.X;
                        }
                    }

                    // A right child is pinned to the right edge of the free area and aligned with
                    // its top. Only the width shrinks, because the X of the free area stays where
                    // it is.
                    rectDrawingChild.X = rectBlock.Right - rectDrawingChild.Width;
                    rectDrawingChild.Y = rectBlock.Y;
                    rectBlock.Width = rectBlock.Width - rectDrawingChild.Width;
                    rectBlockRef.Width = rectBlockRef.Width - rectDrawingChild.Width;
                }
                #endregion

                #region Docking fill
                if (child.DockingType == enumDockingType.Fill)
                {
                    if (rectBlock.X > rectDrawingChild.X)
                    {
                        if (bAllowAutosize)
                        {
                            rectBlock.Width = rectBlock.Width + (rectBlock.X - rectDrawingChild.X);
                            rectBlock.X = rectDrawingChild.X;
                        }
                    }
                }
                #endregion

                #region Draw Child
                arrChildRects.Add(rectDrawingChild);
                #endregion
            }
            #endregion
        }

        private void setFillRect(ref RectangleF rectForDrawing,
                                        RectangleF dockRect,
                                        clsBlockFloatingPanel block)
        {
            clsBlockFloatingPanel dockBlock = null;
            for (int i = 0; i < m_Childs.Count; i++)
            {
                dockBlock = (clsBlockFloatingPanel)m_Childs[i];

                if (dockBlock != null)
                {
                    //enable or disable the sizeable feature of the right 
                    //  block if when left child is outside drawing area - then
                    // the right child un-size
                    if (dockBlock.DockingType == enumDockingType.Left
                            && rectForDrawing.X < dockRect.Right)
                    {
                        // The fill area must start at or after the right edge of the docked
                        // rectangle. Its own right edge is kept, so only its left side moves in.
                        rectForDrawing.Width = rectForDrawing.Right - dockRect.Right;
                        rectForDrawing.X = dockRect.Right;
                    }

                    if (dockBlock.DockingType == enumDockingType.Right
                            && dockRect.X > rectForDrawing.X)
                    {
                        // The fill area ends where a rectangle to its right begins, so the fill
                        // child never runs under a right-docked panel.
                        rectForDrawing.Width = dockRect.X - rectForDrawing.X;
                    }
                }
            }
        }

        private RectangleF executeResizing(RectangleF rectParentBlock, bool bStaticMode, out bool bAllowAutosize)
        {
            RectangleF rect = RectangleF.Empty;
            bool bResizedByParent = true;
            bAllowAutosize = true;

            if (this.m_Position.Width > 0)
            {
                if (bStaticMode)
                {
                    bResizedByParent = false;
                }
            }

            rect = this.recalculateDrawingRegion(this.m_Position, rectParentBlock, false);

            // A right-docked panel keeps its width but is moved so its right edge meets the
            // parent's right edge.
            if (this.m_DockingType == enumDockingType.Right)
                rect.X = rectParentBlock.Right - rect.Width;

            //resize the control to be inside parent block
            if (this.m_AutosizeX)
            {
                if (bResizedByParent)
                {
                    // bStaticMode is false at every call in this class, so auto width always
                    // stretches the panel to the parent's right edge. Example: parent right 500
                    // and panel left 120 give width 380.
                    rect.Width = rectParentBlock.Right - rect.Left;
                }
                else
                {
                    bAllowAutosize = false;
                }

                //if the block is docked fill then its position is calculated along other panels
                if (this.DockingType == enumDockingType.Fill)
                {
                    // A fill panel is always allowed to autosize, because its real place is set
                    // later against the docked siblings.
                    bAllowAutosize = true;
                }
            }
            else
            {
                bAllowAutosize = false;
            }

            if (this.m_AutosizeY)
            {
                // The height is the parent height less the panel's offset from the parent top.
                // Example: parent Y=50, H=700 and panel Y=80 give H=670.
                rect.Height = rectParentBlock.Height - (rect.Y - rectParentBlock.Y);
            }

            return rect;
        }

        #endregion

        #region DrawBlock

        /// <summary>
        /// Executes the drawing
        /// </summary>
        /// <param name="gr">Specifies the graphics device object</param>
        /// <param name="rectDrawRegion">Specifies the drawing rectangle</param>
        /// <param name="offset">Specifies the offset</param>
        private void doDraw(ref Graphics gr, RectangleF rectDrawRegion, PointF offset)
        {
            #region Create brush
            SolidBrush backBrush = new SolidBrush(this.m_Color);
            #endregion

            // The offset moves the top-left corner and takes the same amount off the size, so the
            // right and bottom edges stay where they were. Example: X=10, W=100 with offset X=5
            // give X=15, W=95.
            rectDrawRegion.X += offset.X;
            rectDrawRegion.Y += offset.Y;
            rectDrawRegion.Height = rectDrawRegion.Height - offset.Y;
            rectDrawRegion.Width = rectDrawRegion.Width - offset.X;
            RectangleF drawingRect = rectDrawRegion;

            #region Draw background

            gr.FillRectangle(backBrush, drawingRect);

            #endregion

            #region Draw border

            this.doDrawBorder(ref gr, drawingRect, rectDrawRegion);

            #endregion

            // The brush is used only for the background and is disposed before any children are
            // drawn. Each child draws its own background.
            backBrush.Dispose();
            backBrush = null;

            #region Draw childs

            if (this.isFloatingLayout()) //the block has more then 1 childs
            {
                this.doDrawFloatChilds(ref gr, drawingRect);
            }
            else //draw the only child
            {
                this.doDrawFixedChild(ref gr, drawingRect);
            }

            #endregion
        }

        /// <summary>
        /// Draws the child blocks - if the layout rule is floating
        /// </summary>
        /// <param name="gr">Specifies the graphics device object</param>
        /// <param name="rectDrawRegion">Specifies the drawing rectangle</param>
        private void doDrawFloatChilds(ref Graphics gr, RectangleF rectDrawRegion)
        {
            RectangleF rectangle = RectangleF.Empty;

            bool bAllowAutosize = false;
            rectangle = this.executeResizing(rectDrawRegion, false, out bAllowAutosize); //get drawing region

            ArrayList arrChildRects = new ArrayList();

            //save drawing rectangle
            RectangleF rectForDrawing = rectDrawRegion;

            #region Get the childs

            ArrayList arrDockingLeft = new ArrayList();
            ArrayList arrDockingRight = new ArrayList();
            ArrayList arrDockingFill = new ArrayList();

            for (int i = 0; i < this.m_Childs.Count; i++)
            {
                clsBlockFloatingPanel block = (clsBlockFloatingPanel)this.m_Childs[i];

                switch (block.DockingType)
                {
                    case enumDockingType.Left:
                        arrDockingLeft.Add(block);
                        break;

                    case enumDockingType.Right:
                        arrDockingRight.Add(block);
                        break;

                    case enumDockingType.Fill:
                        arrDockingFill.Add(block);
                        break;
                }
            }

            clsBlockFloatingPanel[] blocksDockingLeft = 
                (clsBlockFloatingPanel[])arrDockingLeft.ToArray(typeof(clsBlockFloatingPanel));
            clsBlockFloatingPanel[] blocksDockingRight =
                (clsBlockFloatingPanel[])arrDockingRight.ToArray(typeof(clsBlockFloatingPanel));
            clsBlockFloatingPanel[] blocksDockingFill =
                (clsBlockFloatingPanel[])arrDockingFill.ToArray(typeof(clsBlockFloatingPanel));

            #endregion

            //first draw the child docked left
            this.processChildLayout(ref gr, ref arrChildRects, blocksDockingLeft,
                        blocksDockingRight, blocksDockingFill, enumDockingType.Left, ref rectDrawRegion, rectForDrawing, bAllowAutosize);
            //send to draw
            int i1 = 0;
            foreach (clsBlockFloatingPanel block in blocksDockingLeft)
            {
                if (block == null)
                    continue;

                //paint data
                if (this.m_DataSet != null)
                {
                    block.InitDataSet(ref this.m_DataSet);
                }

                //calculate the position of the y axis
                RectangleF rectDrawingBlock = (RectangleF)arrChildRects[i1++];
                this.processVerticalDocking(block, ref rectDrawingBlock, rectForDrawing);

                //draw the child
                block.DrawBlock(ref gr, rectDrawingBlock, new PointF(0, 0));
            }
            // The rectangles are kept, so the fill pass trims against the first docked one as the
            // sizing does; each pass reads its own rectangles from where they start.
            i1 = arrChildRects.Count;

            //draw the child docked right
            this.processChildLayout(ref gr, ref arrChildRects, blocksDockingLeft, blocksDockingRight, blocksDockingFill,
                        enumDockingType.Right, ref rectDrawRegion, rectForDrawing, bAllowAutosize);
            foreach (clsBlockFloatingPanel block in blocksDockingRight)
            {
                if (block == null)
                    continue;

                //paint data
                if (this.m_DataSet != null)
                {
                    block.InitDataSet(ref this.m_DataSet);
                }

                //calculate the position of the y axis
                RectangleF rectDrawingBlock = (RectangleF)arrChildRects[i1++];
                this.processVerticalDocking(block, ref rectDrawingBlock, rectForDrawing);

                //draw the child
                block.DrawBlock(ref gr, rectDrawingBlock, new PointF(0f, 0f));  
            }
            i1 = arrChildRects.Count;

            //draw the fill children
            this.processChildLayout(ref gr, ref arrChildRects, blocksDockingLeft, blocksDockingRight, blocksDockingFill,
                        enumDockingType.Fill, ref rectDrawRegion, rectForDrawing, bAllowAutosize);
            //send to draw
            foreach (clsBlockFloatingPanel block in blocksDockingFill)
            {
                if (block == null)
                    continue;

                //paint data
                if (this.m_DataSet != null)
                {
                    block.InitDataSet(ref this.m_DataSet);
                }

                //calculate the position of the y axis
                RectangleF rectDrawingBlock = (RectangleF)arrChildRects[i1++];
                this.processVerticalDocking(block, ref rectDrawingBlock, rectForDrawing);

                //draw the child
                block.DrawBlock(ref gr, rectDrawingBlock, new PointF(0, 0));
            }
        }

        /// <summary>
        /// Draws the single child block - if the layout rule is fixed
        /// </summary>
        /// <param name="gr">Specifies the graphics device object</param>
        /// <param name="rectDrawRegion">Specifies the drawing rectangle</param>
        private void doDrawFixedChild(ref Graphics gr, RectangleF rectDrawRegion)
        {
            if (this.m_Childs.Count > 0)
            {
                clsBlockBase child = (clsBlockBase)this.m_Childs[0];
                // A single child is drawn over the whole area of this panel, with no separate
                // layout step.
                child.DrawBlock(ref gr, rectDrawRegion, new PointF(0, 0));
            }
        }

        #endregion
    }
}
