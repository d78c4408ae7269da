/*
 * Copies the selected tiles of a TileEditor into a list, moves that list through the clipboard
 * under the TileFormat name, and writes it back at the first selected tile. CopyFromGrid fills the
 * block, CopyTiles puts it on the clipboard, and PasteTiles refills a block from it. CopyToGrid
 * writes the block into the editor relative to its current selection, and PastingGridArea gives
 * the rectangle it would cover there.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace Teltavik.TileEditor
{
    /// <summary>
    /// An ordered set of tiles, each keeping its own map location and all of its layer values, used
    /// as the unit that is copied to and pasted from the clipboard, which serializes it.
    /// </summary>
    [Serializable]
    public class TileBlock : List<Tile>
    {
        /// <summary>
        /// This field is left out when the block is serialized, so a block rebuilt from clipboard
        /// data has no editor. PasteTiles copies the tiles of such a block into a block that has
        /// one.
        /// </summary>
        [NonSerialized]
        private TileEditor mEditor;

        public TileBlock(TileEditor parent)
        {
            mEditor = parent;
        }

        public void CopyFromGrid()
        {
            this.Clear();

            foreach (TilePoint tp in mEditor.SelectedTiles)
            {
                Add(new Tile(tp, mEditor.GetTileLayers(tp)));
            }
        }

        public void CopyToGrid()
        {
            // This is the paste anchor, and a negative X means nothing is selected, so nothing is
            // written.
            TilePoint tp = mEditor.FirstSelectedTile;

            if (tp.X >= 0)
            {
                // Starting at the map's size lets any tile inside the map lower it, so the loop
                // finds the block's smallest X and Y.
                TilePoint minTp = new TilePoint(mEditor.MapWidth, mEditor.MapHeight, 0);

                foreach (Tile item in this)
                {
                    if (item.Location.X < minTp.X)
                        minTp.X = item.Location.X;
                    if (item.Location.Y < minTp.Y)
                        minTp.Y = item.Location.Y;
                }

                Rectangle selArea = mEditor.PastingSelectionArea;

                foreach (Tile item in this)
                {
                    // Shifts each tile so the block's top-left lands on the anchor: tiles at (4,6)
                    // and (5,7) pasted at (10,2) go to (10,2) and (11,3). Only points inside the
                    // pasting area are written.
                    Point newPoint = new Point(tp.X + item.Location.X - minTp.X, tp.Y + item.Location.Y - minTp.Y);

                    if (selArea.Contains(newPoint))
                    {
                        mEditor.SetTileLayers(newPoint, item.Values);
                    }
                }
            }
        }

        public void CopyTiles()
        {
            CopyTiles(this);
        }

        public void PasteTiles()
        {
            PasteTiles(this);
        }

        public static void CopyTiles(TileBlock block)
        {
            Clipboard.SetData("TileFormat", block);
        }

        public static void PasteTiles(TileBlock block)
        {
            if (Clipboard.ContainsData("TileFormat"))
            {
                TileBlock pasted = Clipboard.GetData("TileFormat") as TileBlock;
                // Skips a failed read, and also skips the case where the clipboard returns this
                // same instance, which Clear would otherwise empty before AddRange.
                if (block != null && pasted != null && !object.ReferenceEquals(block, pasted))
                {
                    block.Clear();
                    block.AddRange(pasted);
                }
            }
        }

        public Rectangle PastingGridArea
        {
            get
            {
                TilePoint tp = mEditor.FirstSelectedTile;

                if (tp.X >= 0 && this.Count > 0)
                {
                    TilePoint minTp = new TilePoint(mEditor.MapWidth, mEditor.MapHeight, 0);
                    TilePoint maxTp = new TilePoint(0,0,0);

                    foreach (Tile item in this)
                    {
                        if (item.Location.X < minTp.X)
                            minTp.X = item.Location.X;
                        if (item.Location.Y < minTp.Y)
                            minTp.Y = item.Location.Y;

                        if (item.Location.X > maxTp.X)
                            maxTp.X = item.Location.X;
                        if (item.Location.Y > maxTp.Y)
                            maxTp.Y = item.Location.Y;

                    }

                    // The rectangle sits at the anchor and is sized to the block's span, so X
                    // running from 4 to 5 gives a width of 2.
                    return new Rectangle(tp.X, tp.Y, ((maxTp.X - minTp.X) + 1), ((maxTp.Y - minTp.Y) + 1));
                }

                // Nothing selected or nothing copied: the same marker as a negative X from
                // FirstSelectedTile.
                return new Rectangle(-1, -1, -1, -1);
            }
        }
    }
}
