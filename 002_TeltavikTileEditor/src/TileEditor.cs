using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;

namespace Teltavik.TileEditor
{
    /// <summary>
    /// A WinForms control used for making tile maps. Colors can be painted onto a map.
    /// Or images can be drawn of tiles with either PaintImage or SetTile.
    /// </summary>
    [DefaultEvent("PaintTile")]
    [ToolboxBitmap(typeof(TileEditor))]
    [ToolboxItem(true)]
    [Designer(typeof(TileEditorDesigner))]
    public class TileEditor : UserControl
    {
        // Private vars

        /// <summary>
        /// The BAR_SIZE constant is the size of the ScrollBar widths and heights.
        /// </summary>
        public const int BAR_SIZE = 18; // Size of the Scroll bars within the control

        UndoStack mUndoStack; // Stack for Undos and Redos
        UndoGroup mUndoGroup = new UndoGroup();

        #region Controls
        Panel Corner;
        HScrollBar HScroll;
        public VScrollBar VScroll;

        // Settings for the Scroll Bars
        bool mShowHScroll = true;
        bool mShowVScroll = true;
        #endregion

        #region Selection
        bool[,] mSelectedTiles; // Stores which tiles are selected
        bool mAllowSelect = false; // Whether the user can select multiple tiles
        bool mAddSelection = false;

        bool[,] mSaveSelectedTiles;
        TilePoint mStartSelection;
        TilePoint mLastMousePos;
        #endregion

        #region Clipboard / Pasting
        TileBlock mClipboard = null; // Used for copying tiles that are selected
        #endregion
        TilePoint mLastTileHover;

        #region Size Stuff
        bool mRepaintHighlight = false; // Whether to repaint the tile that the mouse is over, to display it is highlighted

        int mTileWidth = 32; // The width of the tiles
        int mTileHeight = 32; // The Height of the tiles
        int mTileSpacing = 1; // The min (visible) space between each tile

        int mMapWidth = 10; // Width of map, in tiles
        int mMapHeight = 10; // Height of map, in tiles
        int mMapLayers = 1; // Layers of tiles that make up this map

        Size mOldSize; // The old size of the whole control, used for fixing ScrollBars

        // The current viewing port of the map
        int mLeft;
        int mTop;
        #endregion

        #region Map
        TilePoint mOldMapSize; // The dimensions of the old map, in case of resizing

        /// <summary>
        /// Should access this variable only when you want to manipulate a certin tile, the layer it is on, and get a color back
        /// </summary>
        int[,,] mTiles; // X, Y, Z
        #endregion

        private EventHandler<EventArgs> mMapSizeChanged;
        private EventHandler<MouseTileEventArgs> mMouseDown;
        private EventHandler<MouseTileEventArgs> mMouseMove;
        private EventHandler<MouseTileEventArgs> mMouseUp;
        private EventHandler<TileEventArgs> mPaintTile;
        private EventHandler<ScrollEventArgs> mMapScroll;

        #region Constructors
        /// <summary>
        /// The Constructor for the TileEditor, the initial values for the width, height, and number of layers are set
        /// Initial TileWidth = 32, TileHeight = 32, TileSpacing = 1
        /// </summary>
        /// <param name="width">Number of tiles to make the width of the map.</param>
        /// <param name="height">Number of tiles to make the height of the map.</param>
        /// <param name="layers">Number of tile sheets, or layers that the user can draw with.</param>
        public TileEditor(int width, int height, int layers)
        {
            SetupControls();

            mUndoStack = new UndoStack(this);
            mClipboard = new TileBlock(this);

            mMapWidth = width;
            mMapHeight = height;
            mMapLayers = layers;

            // mOldMapSize is still empty, so ResizeMap allocates mTiles and the selection array,
            // then builds the image and scroll bars.
            ResizeMap();
        }

        /// <summary>
        /// Constructor, sets the map at 10 by 10, with 1 layer. The default tile size is 32 by 32 pixels, with a 1 pixel border.
        /// </summary>
        public TileEditor() : this(10, 10, 1)
        {
        }

        void SetupControls()
        {
            Corner = new Panel();
            Corner.Location = new Point(this.Width - BAR_SIZE, this.Height - BAR_SIZE);
            Corner.Size = new Size(BAR_SIZE, BAR_SIZE);

            HScroll = new HScrollBar();
            VScroll = new VScrollBar();

            HScroll.Scroll += new ScrollEventHandler(HScroll_Change);
            VScroll.Scroll += new ScrollEventHandler(VScroll_Change);

            HScroll.LargeChange = this.TileWidth;
            VScroll.LargeChange = this.TileHeight;

            this.Controls.Add(Corner);
            this.Controls.Add(HScroll);
            this.Controls.Add(VScroll);
        }

        #endregion

        // Handles needed things for fixing the scroll bars.
        #region ScrollBars and Resizing

        /// <summary>
        /// Repaints the scroll bars so they are showing/hiding if needed.
        /// </summary>
        void FixScrollBars()
        {
            // Whether the horizontal bar fits depends on room taken by the vertical bar, and the
            // vertical check then uses the horizontal result, so the order of these checks
            // matters.
            int barSize;
            // Make sure the Vertical scroll isn't showing
            if (VScroll.Visible)
                barSize = BAR_SIZE;
            else
                barSize = 0;

            // Check the Horizontal Bar
            if (this.Width > FullMapWidth + barSize || !mShowHScroll)
            {
                // When the whole map fits, the view snaps back to the origin so no offset leaves
                // blank space.
                mLeft = 0;
                HScroll.Value = 0;
                HScroll.Visible = false;
            }
            else
                HScroll.Visible = true;

            // Make sure the corner isn't showing
            if (HScroll.Visible)
                barSize = BAR_SIZE;
            else
                barSize = 0;

            // Check the Vertical Bar
            if (this.Height > FullMapHeight + barSize || !mShowVScroll)
            {
                mTop = 0;
                VScroll.Value = 0;
                VScroll.Visible = false;
            }
            else
                VScroll.Visible = true;

            // The left position has remained the same, so hide the areas we dont want to see
            if (mShowHScroll)
            {
                // Growing the control while scrolled pulls the view back by the amount gained, so
                // the right edge of the map stays in view, but never past the origin; the bar
                // follows the view.
                if (mLeft > 0)
                {
                    if (mOldSize.Width < this.Size.Width)
                    {
                        mLeft = Math.Max(0, mLeft - (this.Size.Width - mOldSize.Width));
                        HScroll.Value = mLeft;
                        this.Invalidate();
                    }
                }

                // Resize the horz scroll bar
                if (HScroll.Visible)
                {
                    if (VScroll.Visible)
                        HScroll.Width = this.Width - BAR_SIZE;
                    else
                        HScroll.Width = this.Width;
                    
                    HScroll.Height = BAR_SIZE;
                    HScroll.Top = this.Height - HScroll.Height;
                    HScroll.Left = 0;

                    if (VScroll.Visible)
                        barSize = BAR_SIZE;
                    else
                        barSize = -1;

                    // The maximum includes one LargeChange (tile width) above the scrollable
                    // range, because a scroll bar only reaches Maximum - LargeChange + 1. barSize
                    // is BAR_SIZE when the other bar takes up room, or -1 when it does not.
                    HScroll.Maximum = FullMapWidth - this.Width + TileWidth + barSize + TileSpacing;
                }
            }
            // The top position has remained the same, so hide the areas we dont want to see
            if (mShowVScroll)
            {
                if (mTop > 0)
                {
                    if (mOldSize.Height < this.Size.Height)
                    {
                        mTop = Math.Max(0, mTop - (this.Size.Height - mOldSize.Height));
                        VScroll.Value = mTop;
                        this.Invalidate();
                    }
                }

                // Resize the vert
                if (VScroll.Visible)
                {
                    if (HScroll.Visible)
                        VScroll.Height = this.Height - BAR_SIZE;
                    else
                        VScroll.Height = this.Height;
                    
                    VScroll.Left = this.Width - VScroll.Width;
                    VScroll.Top = 0;

                    if (HScroll.Visible)
                        barSize = BAR_SIZE;
                    else
                        barSize = -1;

                    VScroll.Maximum = FullMapHeight - this.Height + TileHeight + barSize + TileSpacing;
                }
            }

            // Fix the corner
            if (HScroll.Visible && VScroll.Visible)
            {
                this.Corner.Visible = true;
                this.Corner.Location = new Point(this.Width - BAR_SIZE, this.Height - BAR_SIZE);
            }
            else
            {
                this.Corner.Visible = false;
            }

            // Recorded so the next call can work out how much the control grew.
            mOldSize = this.Size;
        }

        #endregion

        // Public functions/properties for handling tiles.
        #region Tiles

        // Indexer
        /// <summary>
        /// Gets or Sets a Value with this Indexer. The first layer is at 0.
        /// </summary>
        /// <param name="tp">
        /// The column, row and layer of the tile.
        /// </param>
        /// <returns></returns>
        public int this[TilePoint tp]
        {
            get
            {
                return mTiles[tp.X, tp.Y, tp.Z];
            }
            set
            {
                // Writing a value repaints that tile on the memory image and invalidates the
                // screen.
                mTiles[tp.X, tp.Y, tp.Z] = value;
                RepaintTile(tp);
                this.Invalidate(GetTileRect(tp));
            }
        }

        /// <summary>
        /// Gets or Sets a Value with this Indexer. The first layer is at 0.
        /// </summary>
        /// <param name="x">
        /// The column for the TileEditor.
        /// </param>
        /// <param name="y">
        /// The row for the TileEditor.
        /// </param>
        /// <param name="z">
        /// The index of layer the tile is on.
        /// </param>
        /// <returns></returns>
        public int this[int x, int y, int z]
        {
            get
            {
                return mTiles[x, y, z];
            }
            set
            {
                this[new TilePoint(x, y, z)] = value;
            }
        }

        /// <summary>
        /// Clears the Map of all the color values, automatically invalidates.
        /// </summary>
        public void ClearMap()
        {
            // Replaces every value with 0 at the current size. The selection array is kept,
            // because the size recorded in mOldMapSize now matches.
            mTiles = new int[mMapWidth, mMapHeight, mMapLayers];
            mOldMapSize = new TilePoint(mMapWidth, mMapHeight, mMapLayers);
            ResizeMap();
        }
        #endregion

        // Public functions/properties/variables that deal with an UndoGroup and the UndoStack.
        #region Undo/Redo
        public void ClearUndoGroup()
        {
            mUndoGroup = new UndoGroup();
        }

        public void AddTileToUndoGroup(UndoTile tile)
        {
            // Only the first value recorded for a location is kept. This preserves the state from
            // before a stroke that touches the tile more than once.
            if (!mUndoGroup.LocationExists(tile))
            {
                mUndoGroup.Add(tile);
            }
        }

        public void AddTilesToUndoGroup(Rectangle area)
        {
            // The rectangle is in tile units. Right and Bottom are exclusive, and every layer of
            // each tile is recorded.
            for (int row = area.Top; row < area.Bottom; row++)
            {
                // Go through all the visible points on the map, from left to right
                for (int col = area.Left; col < area.Right; col++)
                {
                    // Go through all the layers on each tile
                    for (int z = 0; z < mMapLayers; z++)
                    {
                        TilePoint tp = new TilePoint(col, row, z);
                        AddTileToUndoGroup(new UndoTile(tp, this[tp]));
                    }
                }
            }
        }

        public void AddSelectionToUndoGroup()
        {
            List<TilePoint> p = SelectedTiles;
            for (int i = 0; i < p.Count; i++)
            {
                for (int z = 0; z < mMapLayers; z++)
                {
                    // TilePoint is copied by value here, so setting Z does not change the list
                    // entry.
                    TilePoint tp = p[i];
                    tp.Z = z;
                    AddTileToUndoGroup(new UndoTile(tp, this[tp]));
                }
            }
        }

        public void ApplyUndoGroup()
        {
            // Empty groups are never pushed, so a click that changed nothing adds no undo step.
            if (mUndoGroup.Count > 0)
                AddUndoChange(mUndoGroup);
        }

        public void ApplyAndClearUndoGroup()
        {
            ApplyUndoGroup();
            ClearUndoGroup();
        }

        public void AddUndoChange(UndoGroup item)
        {
            mUndoStack.AddChange(item);
        }

        public UndoGroup Undo()
        {
            return mUndoStack.Undo();
        }

        public RedoGroup Redo()
        {
            return mUndoStack.Redo();
        }
        #endregion

        // Saves a copy of the selection array.
        #region Private Selection
        private void SaveSelectedTiles()
        {
            // Snapshot taken on mouse down, so a Ctrl-drag keeps the tiles that were selected
            // before the drag.
            mSaveSelectedTiles = (bool[,])mSelectedTiles.Clone();
        }
        #endregion

        #region Public Selection
        public void SelectAll()
        {
            // Go through all points on the map, from top to bottom
            for (int row = 0; row < mMapHeight; row++)
            {
                // Go though all the visible points on the map, from left to right
                for (int col = 0; col < mMapWidth; col++)
                {
                    if (!mSelectedTiles[col, row])
                    {
                        mSelectedTiles[col, row] = true;
                        RepaintTile(new TilePoint(col, row, 0));
                    }
                }
            }
        }

        public void UnselectAll()
        {
            // Go through all points on the map, from top to bottom
            for (int row = 0; row < mMapHeight; row++)
            {
                // Go though all the visible points on the map, from left to right
                for (int col = 0; col < mMapWidth; col++)
                {
                    if (mSelectedTiles[col, row])
                    {
                        mSelectedTiles[col, row] = false;
                        RepaintTile(new TilePoint(col, row, 0));
                    }
                }
            }
        }

        public void SelectTile(int x, int y)
        {
            SelectTile(new TilePoint(x, y, 0));
        }
        public void SelectTile(TilePoint tp)
        {
            if (!mSelectedTiles[tp.X, tp.Y])
            {
                mSelectedTiles[tp.X, tp.Y] = true;
                this.RepaintTile(tp);
            }
        }

        public void ToggleSelectTile(int x, int y)
        {
            ToggleSelectTile(new TilePoint(x, y, 0));
        }
        public void ToggleSelectTile(TilePoint tp)
        {
            mSelectedTiles[tp.X, tp.Y] = !mSelectedTiles[tp.X, tp.Y];
            this.RepaintTile(tp);
        }

        public void UnselectTile(int x, int y)
        {
            UnselectTile(new TilePoint(x, y, 0));
        }
        public void UnselectTile(TilePoint tp)
        {
            if (mSelectedTiles[tp.X, tp.Y])
            {
                mSelectedTiles[tp.X, tp.Y] = false;
                this.RepaintTile(tp);
            }
        }

        /// <summary>
        /// Selects the rectangle from start to now. The loops also cover the previous rectangle,
        /// which reached to last, so tiles the drag has left are unselected. A tile stays selected
        /// if it was selected when the drag began, according to mSaveSelectedTiles.
        /// </summary>
        public void SelectRectangle(TilePoint start, TilePoint last, TilePoint now)
        {
            int left = Math.Min(start.X, now.X);
            int top = Math.Min(start.Y, now.Y);
            int right = Math.Max(start.X, now.X);
            int bottom = Math.Max(start.Y, now.Y);

            // The range is widened to include last, so tiles that are outside the new rectangle
            // but were inside the old one are visited.
            int minY = Math.Min(top, last.Y);
            for (int row = minY; row <= Math.Max(bottom, last.Y); row++)
            {
                // Go though all the columnss on the map, from left to right
                int minX = Math.Min(left, last.X);
                for (int col = minX; col <= Math.Max(right, last.X); col++)
                {
                    if (col >= left && col <= right && row >= top && row <= bottom)
                    {
                        if (!IsTileSelected(col, row))
                            SelectTile(col, row);
                    }
                    else if (IsTileSelected(col, row) && !(mSaveSelectedTiles[col, row]))
                    {
                        UnselectTile(col, row);
                    }
                }
            }
        }

        /// <summary>
        /// Checks if the Tile is Selected.
        /// </summary>
        /// <param name="x">X Tile location.</param>
        /// <param name="y">Y Tile location.</param>
        /// <returns>True if Selected, or False.</returns>
        public bool IsTileSelected(int x, int y)
        {
            return mSelectedTiles[x, y];
        }

        /// <summary>
        /// Checks if the Tile is Selected.
        /// </summary>
        /// <param name="tp">The point the tile is at.</param>
        /// <returns>True if Selected, or False.</returns>
        public bool IsTileSelected(TilePoint tp)
        {
            return mSelectedTiles[tp.X, tp.Y];
        }

        /// <summary>
        /// Capture the selection into the clipboard block, then copy its tiles.
        /// </summary>
        public void CopySelectedTiles()
        {
            mClipboard.CopyFromGrid();
            mClipboard.CopyTiles();
        }

        public void PasteSelectedTiles()
        {
            mClipboard.PasteTiles();
            mClipboard.CopyToGrid();
        }
        #endregion

        void ResizeMap()
        {
            // Arrays are rebuilt only when the width, height or layer count changes. Tile size and
            // spacing changes skip this block but still recreate the image and repaint below.
            if (new TilePoint(mMapWidth, mMapHeight, mMapLayers) != mOldMapSize)
            {
                int minWidth = Math.Min(mOldMapSize.X, mMapWidth);
                int minHeight = Math.Min(mOldMapSize.Y, mMapHeight);
                int minLayers = Math.Min(mOldMapSize.Z, mMapLayers);

                int[,,] newArray = new int[mMapWidth, mMapHeight, mMapLayers];
                bool[,] newSelected = new bool[mMapWidth, mMapHeight];

                // Copies only the overlap of the old and new sizes. When the map grows, new tiles
                // start at 0 and unselected. When it shrinks, tiles outside the new bounds are
                // lost.
                for (int layer = 0; layer < minLayers; layer++)
                {
                    for (int row = 0; row < minHeight; row++)
                    {
                        for (int col = 0; col < minWidth; col++)
                        {
                            newArray[col, row, layer] = mTiles[col, row, layer];
                            // mSelectedTiles is null on the first call from the constructor,
                            // before any selection array exists.
                            if (mSelectedTiles != null)
                                newSelected[col, row] = mSelectedTiles[col, row];
                        }
                    }
                }

                mTiles = newArray;
                mSelectedTiles = newSelected;

                mOldMapSize = new TilePoint(mMapWidth, mMapHeight, mMapLayers);
            }

            // Redo the memory image
            CreateMemoryImage();

            // Repaint whole map to the memory image
            this.RepaintAllTiles();
            this.Invalidate();

            // Fix the scroll bars
            HScroll.LargeChange = TileWidth + TileSpacing;
            VScroll.LargeChange = TileHeight + TileSpacing;
            // FixScrollBars reads FullMapWidth and FullMapHeight, so it has to run after the new
            // sizes are set.
            FixScrollBars();
            OnMapSizeChanged(EventArgs.Empty);
        }

        // Converts an x and y pixels to something on the map
        #region XYMapping

        public TilePoint GetTileFromXY(int x, int y)
        {
            TilePoint tp = default(TilePoint);

            // Each tile takes its width plus one spacing, so the scroll offset plus the mouse x
            // divided by that pitch gives the column. With 32 pixel tiles, spacing 1, mLeft 0 and
            // x 70, this is 70 / 33 = column 2.
            tp.X = (mLeft + x) / (mTileWidth + mTileSpacing);
            tp.Y = (mTop + y) / (mTileHeight + mTileSpacing);

            // Points past the last column or row come back as -1. Callers must check for negative
            // values before indexing.
            if (tp.X >= mMapWidth)
                tp.X = -1;
            if (tp.Y >= this.MapHeight)
                tp.Y = -1;

            return tp;
        }

        public int[] GetTileLayers(TilePoint tp)
        {
            int[] temp = new int[mMapLayers];

            for (int layer = 0; layer < mMapLayers; layer++)
            {
                temp[layer] = this[new TilePoint(tp, layer)];
            }

            return temp;
        }

        public void SetTileLayers(TilePoint tp, int[] layers)
        {
            // Extra values beyond the layer count are ignored. Layers past the array's length keep
            // their current values.
            for (int layer = 0; layer < Math.Min(layers.Length, mMapLayers); layer++)
            {
                mTiles[tp.X, tp.Y, layer] = layers[layer];
            }

            RepaintTile(tp);
            this.Invalidate(GetTileRect(tp));
        }

        public void SetSelectedTiles(int[] layers)
        {
            int layersL = Math.Min(layers.Length, mMapLayers);
            List<TilePoint> selected = SelectedTiles;
            // Go through all selected points on the map
            for (int point = 0; point < selected.Count; point++)
            {
                int col = selected[point].X;
                int row = selected[point].Y;

                // Go though all the layers in this point
                for (int layer = 0; layer < layersL; layer++)
                {
                    mTiles[col, row, layer] = layers[layer];
                }

                RepaintTile(selected[point]);
                this.Invalidate(GetTileRect(selected[point]));
            }
        }

        #endregion

        #region EventHandlers

        private void HScroll_Change(object Sender, ScrollEventArgs e)
        {
            mLeft = e.NewValue;
            this.Invalidate();

            OnMapScroll(e);
        }

        private void VScroll_Change(object Sender, ScrollEventArgs e)
        {
            mTop = e.NewValue;
            this.Invalidate();

            OnMapScroll(e);
        }

        #endregion

        #region SetTile
        public void SetTile(int x, int y, int z, int value)
        {
            SetTile(new TilePoint(x, y, z), value);
        }

        public void SetTile(TilePoint tp, int value)
        {
            this[tp] = value;
        }
        #endregion

        Rectangle GetTileRect(TilePoint tile)
        {
            // This rectangle counts only x spacings before tile x, one fewer than RepaintTile, and
            // it does not subtract the scroll offset.
            int x = tile.X * this.TileWidth + (this.TileSpacing) * tile.X;
            int y = tile.Y * this.TileHeight + (this.TileSpacing) * tile.Y;
            return new Rectangle(x, y, this.TileWidth, this.TileHeight);
        }

        #region Mouse Events

        public bool IsPointOnMap(Point pt)
        {
            if (pt.X <= this.Width && pt.X >= 0 && pt.Y <= this.Height && pt.Y >= 0)
                return true;
            else
                return false;
        }

        #endregion

        #region Debug

        public override string ToString()
        {
            return string.Format("MapWidth = {0} MapHeight = {1} MapLayers = {2}", this.MapWidth, this.MapHeight, this.MapLayers);
        }

        #endregion

        #region public Properties
        /// <summary>
        /// Indicates which scroll bars are to be shown by this control.
        /// </summary>
        [Description("Indicates which scroll bars will be shown for this control.")]
        [Category("Appearance"), Browsable(true)]
        public ScrollBars ScrollBars
        {
            get
            {
                ScrollBars scroll = ScrollBars.None;
                if (mShowHScroll)
                    scroll |= ScrollBars.Horizontal;
                if (mShowVScroll)
                    scroll |= ScrollBars.Vertical;
                return scroll;
            }
            set
            {
                mShowHScroll = Convert.ToBoolean(value & ScrollBars.Horizontal);
                mShowVScroll = Convert.ToBoolean(value & ScrollBars.Vertical);
                FixScrollBars();
            }
        }

        [Browsable(false)]
        public int MapWidth
        {
            get { return mMapWidth; }
            set
            {
                if (value <= 0)
                    throw new Exception("Map Width must be greater than 0");

                mMapWidth = value;
                ResizeMap();
            }
        }

        [Browsable(false)]
        public int MapHeight
        {
            get { return mMapHeight; }
            set
            {
                if (value <= 0)
                    throw new Exception("Map Height must be greater than 0");

                mMapHeight = value;
                ResizeMap();
            }
        }

        /// <summary>
        /// The number of tiles that makes up the width and height of the map.
        /// </summary>
        [Description("The size of the Maps in pixels.")]
        [Browsable(true), Category("Grid")]
        public Size MapSize
        {
            get { return new Size(this.MapWidth, this.MapHeight); }
            set
            {
                if (value.Width <= 0 || value.Height <= 0)
                    throw new Exception("Width and Height must be greater than 0");

                mMapWidth = value.Width;
                mMapHeight = value.Height;
                ResizeMap();
            }
        }

        /// <summary>
        /// The number of tiles sheets or layers that are on the control.
        /// </summary>
        [Browsable(true)]
        [Description("How many layers of tiles are on top of each other.")]
        [Category("Grid")]
        public int MapLayers
        {
            get { return mMapLayers; }
            set
            {
                if (value <= 0)
                    throw new Exception("Map Layers must be greater than 0");

                mMapLayers = value;
                ResizeMap();
            }
        }

        /// <summary>
        /// The amount of space between each tile, visibly.
        /// </summary>
        [Category("Grid")]
        [Description("The spacing between all the tiles, in pixels.")]
        [Browsable(true)]
        public int TileSpacing
        {
            get { return mTileSpacing; }
            set
            {
                if (value < 0)
                    throw new Exception("Tile Spacing must be greater or equal to 0");

                mTileSpacing = value;
                ResizeMap();
            }
        }

        [Browsable(false)]
        public int TileWidth
        {
            get { return mTileWidth; }
            set
            {
                if (value <= 0)
                    throw new Exception("Tile Width must be greater than 0");

                mTileWidth = value;
                ResizeMap();
            }
        }

        [Browsable(false)]
        public int TileHeight
        {
            get { return mTileHeight; }
            set
            {
                if (value <= 0)
                    throw new Exception("Tile Height must be greater than 0");

                mTileHeight = value;
                ResizeMap();
            }
        }

        /// <summary>
        /// The width and height of each tile, in pixels.
        /// </summary>
        [Description("The size of the tiles in pixels.")]
        [Browsable(true), Category("Grid")]
        public Size TileSize
        {
            get { return new Size(this.TileWidth, this.TileHeight); }
            set
            {
                if (value.Width <= 0 || value.Height <= 0)
                    throw new Exception("Width and Height must be greater than 0");

                mTileWidth = value.Width;
                mTileHeight = value.Height;
                ResizeMap();
            }
        }

        /// <summary>
        /// The width of the map.
        /// </summary>
        [Browsable(false)]
        public int FullMapWidth
        {
            get
            {
                // One spacing before every tile and one after the last. For 10 tiles of 32 pixels
                // with spacing 1, this is 320 + 11 = 331.
                return this.TileWidth * this.MapWidth + this.TileSpacing * (this.MapWidth + 1);
            }
        }

        /// <summary>
        /// The height of the map.
        /// </summary>
        [Browsable(false)]
        public int FullMapHeight
        {
            get
            {
                return this.TileHeight * this.MapHeight + this.TileSpacing * (this.MapHeight + 1);
            }
        }

        /// <summary>
        /// The width and height of the map.
        /// </summary>
        [Browsable(false)]
        public Size FullMapSize
        {
            get { return new Size(this.FullMapWidth, this.FullMapHeight); }
        }

        /// <summary>
        /// Whether or not to repaint the tile under the mouse while the control is being moved over.
        /// This causes a small amount of CPU when moving the mouse.
        /// </summary>
        [Category("Behavior")]
        [Description("Whether to repaint the tile under the mouse so it is highlighted. This can take up CPU when moving the mouse.")]
        [Browsable(true)]
        public bool HighlightTileUnderMouse
        {
            get { return mRepaintHighlight; }
            set { mRepaintHighlight = value; }
        }

        [Browsable(false)]
        public bool AllowSelect
        {
            get { return mAllowSelect; }
            set { mAllowSelect = value; }
        }

        [Browsable(false)]
        public Point ViewingPoint
        {
            get
            {
                return new Point(mLeft, mTop);
            }
            set
            {
                // The offset is clamped to the scroll maximum before being assigned, because an
                // out-of-range Value throws.
                mLeft = Math.Min(value.X, HScroll.Maximum);
                mTop = Math.Min(value.Y, VScroll.Maximum);

                HScroll.Value = mLeft;
                VScroll.Value = mTop;

                FixScrollBars();
                this.Invalidate();
            }
        }

        [Browsable(false)]
        public List<TilePoint> SelectedTiles
        {
            get
            {
                List<TilePoint> s = new List<TilePoint>();

                // Go through all points on the map, from top to bottom
                for (int row = 0; row < mMapHeight; row++)
                {
                    // Go though all the visible points on the map, from left to right
                    for (int col = 0; col < mMapWidth; col++)
                    {
                        if (mSelectedTiles[col, row])
                            s.Add(new TilePoint(col, row, 0));
                    }
                }
                return s;
            }
        }

        [Browsable(false)]
        public TilePoint FirstSelectedTile
        {
            get
            {
                // Go through all points on the map, from top to bottom
                for (int row = 0; row < mMapHeight; row++)
                {
                    // Go though all the visible points on the map, from left to right
                    for (int col = 0; col < mMapWidth; col++)
                    {
                        if (mSelectedTiles[col, row])
                            return new TilePoint(col, row, 0);
                    }
                }
                // (-1, -1, -1) means nothing is selected.
                return new TilePoint(-1, -1, -1);
            }
        }

        public Rectangle PastingSelectionArea
        {
            get
            {
                Rectangle area = mClipboard.PastingGridArea;

                // An area starting past the map is rejected. The rectangle is trimmed so it never
                // reaches past the map's last column or row.
                if ((area.X >= mMapWidth) || (area.Y >= mMapHeight))
                    return new Rectangle(-1, -1, -1, -1);
                else
                {
                    if (area.Right >= mMapWidth)
                        area.Width = mMapWidth - area.X;

                    if (area.Bottom >= mMapHeight)
                        area.Height = mMapHeight - area.Y;

                    return area;
                }
            }
        }

        public int UndoCount
        {
            get { return mUndoStack.UndoCount; }
        }

        public int RedoCount
        {
            get { return mUndoStack.RedoCount; }
        }

        #endregion


        public event EventHandler<EventArgs> MapSizeChanged
        {
            add
            {
                mMapSizeChanged += value;
            }
            remove
            {
                mMapSizeChanged -= value;
            }
        }

        public event EventHandler<MouseTileEventArgs> MouseDown
        {
            add
            {
                mMouseDown += value;
            }
            remove
            {
                mMouseDown -= value;
            }
        }

        public event EventHandler<MouseTileEventArgs> MouseMove
        {
            add
            {
                mMouseMove += value;
            }
            remove
            {
                mMouseMove -= value;
            }
        }

        public event EventHandler<MouseTileEventArgs> MouseUp
        {
            add
            {
                mMouseUp += value;
            }
            remove
            {
                mMouseUp -= value;
            }
        }

        public event EventHandler<TileEventArgs> PaintTile
        {
            add
            {
                mPaintTile += value;
            }
            remove
            {
                mPaintTile -= value;
            }
        }

        public event EventHandler<ScrollEventArgs> MapScroll
        {
            add
            {
                mMapScroll += value;
            }
            remove
            {
                mMapScroll -= value;
            }
        }

        #region Override Events
        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            this.Corner.BackColor = this.BackColor;
        }

        // Handles resizing
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            FixScrollBars();
            this.Invalidate();
        }

        protected void OnMapSizeChanged(EventArgs e)
        {
            if (mMapSizeChanged != null)
                mMapSizeChanged(this, e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (mRepaintHighlight)
                this.RepaintTile(mLastTileHover, false);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            
            // Check if the mouse is within the Map
            if (IsPointOnMap(e.Location))
            {
                // Selection here only happens when a MouseDown handler is attached.
                if (mMouseDown != null)
                {
                    TilePoint tp = GetTileFromXY(e.X, e.Y);

                    // The mouse is past the map edge, and -1 indexes would throw.
                    if (tp.X < 0 || tp.Y < 0)
                        return;

                    if (mAllowSelect)
                    {
                        if (e.Button == MouseButtons.Left)
                        {
                            mStartSelection = tp;

                            // A plain click replaces the selection. With Ctrl held, as tracked by
                            // key events, the click toggles the tile instead.
                            if (!mAddSelection)
                            {
                                this.UnselectAll();
                                this.SelectTile(tp);
                            }
                            else
                            {
                                this.ToggleSelectTile(tp);
                            }

                            this.SaveSelectedTiles();
                        }
                    }

                    mMouseDown(this, new MouseTileEventArgs(e, tp, mAllowSelect));
                }
            }
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // Check if the mouse is within the Map
            if (IsPointOnMap(e.Location))
            {
                // The previous hover tile is repainted without highlight before the new one is
                // drawn highlighted below.
                if (mRepaintHighlight)
                    this.RepaintTile(mLastTileHover, false);

                TilePoint tp = GetTileFromXY(e.X, e.Y);

                // The mouse is past the map edge, and -1 indexes would throw.
                if (tp.X < 0 || tp.Y < 0)
                    return;

                // The rectangle is redrawn only when the mouse moves onto another tile. This
                // avoids repainting on every pixel of movement.
                if (mLastMousePos != tp)
                {
                    if (mAllowSelect)
                    {
                        if (e.Button == MouseButtons.Left)
                        {
                            SelectRectangle(mStartSelection, mLastMousePos, tp);
                        }
                    }

                    mLastMousePos = tp;
                }

                if (mMouseMove != null)
                    mMouseMove(this, new MouseTileEventArgs(e, tp, mAllowSelect));

                if (mRepaintHighlight)
                    this.RepaintTile(tp, true);

                mLastTileHover = tp;
            }
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            
            // Check if the mouse is within the Map
            if (IsPointOnMap(e.Location))
            {
                if (mMouseUp != null)
                    mMouseUp(this, new MouseTileEventArgs(e, this.GetTileFromXY(e.X, e.Y)));
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);

            if (VScroll.Visible)
            {
                // Wheel delta is subtracted, so rolling the wheel forward (positive delta) scrolls
                // up. The result is clamped to the range the bar's thumb can reach, Maximum -
                // LargeChange + 1, which also keeps Value from throwing.
                int value = VScroll.Value - e.Delta;

                if (value < VScroll.Minimum)
                    value = VScroll.Minimum;
                if (value > VScroll.Maximum - VScroll.LargeChange + 1)
                    value = VScroll.Maximum - VScroll.LargeChange + 1;

                VScroll.Value = value;
                // Setting Value does not raise Scroll, so the handler is called directly to update
                // mTop and notify listeners.
                VScroll_Change(this, new ScrollEventArgs(ScrollEventType.SmallDecrement, value));
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Tracks whether Ctrl is down, for additive selection on the next click.
            mAddSelection = e.Control;
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            mAddSelection = e.Control;
        }

        protected void OnPaintTile(TileEventArgs e)
        {
            if (mPaintTile != null)
                mPaintTile(this, e);
        }
        protected void OnMapScroll(ScrollEventArgs e)
        {
            if (mMapScroll != null)
                mMapScroll(this, e);
        }

        /// <summary>
        /// Left empty on purpose. OnPaint fills every pixel itself, so erasing the background would
        /// only cause flicker.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Painting is skipped until the memory image exists.
            if (this.memImage == null)
                return;

            PaintNonMap(e.Graphics);
            PaintShowingMap(e);
        }
        #endregion

        Bitmap memImage;
        Graphics memG;

        // Creates the image that the map will be displayed from
        void CreateMemoryImage()
        {
            // The image and its Graphics being replaced are released first.
            if (memG != null)
                memG.Dispose();
            if (memImage != null)
                memImage.Dispose();

            memImage = new Bitmap(FullMapWidth, FullMapHeight);
            memG = Graphics.FromImage(memImage);
            using (SolidBrush brush = new SolidBrush(this.BackColor))
                memG.FillRectangle(brush, new Rectangle(0, 0, memImage.Width, memImage.Height));
        }

        void RepaintTile(TilePoint tile)
        {
            RepaintTile(tile, false);
        }

        // Repaints a specific Tile from the TileMap
        void RepaintTile(TilePoint tile, bool highlighted)
        {
            // Tiles painted before the memory image exists are skipped. ResizeMap creates the
            // image and then repaints every tile.
            if (memG == null)
                return;

            int x = tile.X;
            int y = tile.Y;

            // The tile's pixel rectangle on the memory image. Every tile has one spacing before
            // it, so tile 2 with 32 pixel tiles and spacing 1 starts at 2*32 + 3*1 = 67.
            Rectangle tileRect = new Rectangle(
                x * TileWidth + (x+1) * TileSpacing,
                y * TileHeight + (y+1) * TileSpacing,
                TileWidth, TileHeight
            );

            // Clears the tile to BackColor first, so drawing from a previous paint never shows
            // through.
            using (SolidBrush brush = new SolidBrush(this.BackColor))
                memG.FillRectangle(brush, tileRect);

            // Draws background/texts/images
            if (mPaintTile != null)
            {
                // PaintTile is raised once per layer, from layer 0 upward, on the same Graphics,
                // so higher layers draw over lower ones. Without handlers the tile stays filled
                // with BackColor.
                for (int z = 0; z < mMapLayers; z++)
                {
                    // Calls the event PaintTile
                    this.OnPaintTile(new TileEventArgs(new PaintEventArgs(memG, tileRect), new TilePoint(x, y, z), highlighted, mSelectedTiles[x, y]));
                }
            }

            // The memory image is in map coordinates, so the offset is removed before invalidating
            // the on-screen area.
            tileRect.X -= mLeft;
            tileRect.Y -= mTop;

            // Draw the new image
            this.Invalidate(tileRect);
        }

        // Repaints every tile, then updates the screen
        void RepaintAllTiles()
        {
            // Go through all points on the map, from top to bottom
            for (int row = 0; row < MapHeight; row++)
            {
                // Go though all the visible points on the map, from left to right
                for (int col = 0; col < MapWidth; col++)
                {
                    // Layer is passed as 0 here because RepaintTile paints all layers itself.
                    RepaintTile(new TilePoint(col, row, 0));
                }
            }
        }

        /// <summary>
        /// Saves the image currently being shown to the filename.
        /// </summary>
        /// <param name="filename"></param>
        public void SaveMemoryImage(string filename)
        {
            memImage.Save(filename);
        }

        // Fills the abckground of any area not showing what is on the memory image
        void PaintNonMap(Graphics g)
        {
            // Width of the visible part of the map. The strips to its right and below it are
            // filled with BackColor.
            int widthcut = this.FullMapWidth - mLeft;
            int heightcut = this.FullMapHeight - mTop;

            if (widthcut > this.Width)
                widthcut = this.Width;
            if (heightcut > this.Height)
                heightcut = this.Height;

            using (SolidBrush brush = new SolidBrush(this.BackColor))
            {
                g.FillRectangle(brush, widthcut, 0, this.Width - widthcut, this.Height);
                g.FillRectangle(brush, 0, heightcut, this.Width, this.Height - heightcut);
            }
        }

        // Repaints the area which needs to be repainted
        void PaintShowingMap(PaintEventArgs e)
        {
            // Area that needs to be repainted
            Rectangle r = e.ClipRectangle;

            // Area on the memory image that needs to be used
            Rectangle s = new Rectangle(r.Left + mLeft, r.Top + mTop, r.Width, r.Height);
            // Maps the clip rectangle from control coordinates into the memory image by adding the
            // scroll offset. With mLeft = 40, a clip at x = 10 reads from image x = 50.
            e.Graphics.DrawImage(memImage, r, s, GraphicsUnit.Pixel);
            e.Graphics.ResetClip();
        }

        public static Bitmap InvertBitmap(Bitmap oldimg)
        {
            ImageAttributes imageAttributes = new ImageAttributes();
            // The diagonal of -1 negates red, green and blue and the last row adds 1, so each
            // becomes 1 - c, while alpha is kept. The result is produced as a new 32 bpp ARGB
            // bitmap.
            float[][] colorMatrixElements = {	new float[]{-1, 0,  0,  0, 0},
                                                new float[]{0,  -1, 0,  0, 0},
                                                new float[]{0,  0,  -1, 0, 0},
                                                new float[]{0,  0,  0,  1, 0},
                                                new float[]{1,  1,  1,  0, 1}};
            ColorMatrix colorMatrix = new ColorMatrix(colorMatrixElements);
            imageAttributes.SetColorMatrix(colorMatrix);

			System.Drawing.Bitmap newimg = new Bitmap(oldimg.Width, oldimg.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            // Copies the DPI so the inverted image draws at the same physical size as the source.
            newimg.SetResolution(oldimg.HorizontalResolution, oldimg.VerticalResolution);
			Graphics g = Graphics.FromImage(newimg);
			g.DrawImage(oldimg, new Rectangle(0, 0, newimg.Width, newimg.Height), 
				0, 0, oldimg.Width, oldimg.Height,
				GraphicsUnit.Pixel, imageAttributes);
			g.Dispose();
            imageAttributes.Dispose();
			return newimg;
        }
    }
}
