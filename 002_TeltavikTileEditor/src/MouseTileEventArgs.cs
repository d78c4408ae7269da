/*
 * Carries a mouse event together with the tile it happened on, for handlers of the tile delegates.
 * Each constructor ends up in the one taking a Tile, which also copies that tile's location into
 * the inherited Location.
 */
using System.Windows.Forms;

namespace Teltavik.TileEditor
{
    public delegate void TileEventHandler(object sender, TileEventArgs e);

    public class MouseTileEventArgs : TileEventArgs
    {
        private MouseEventArgs mMouseEventArgs;
        private Tile mTile;
        /// <summary>
        /// Only the constructor that takes a selecting flag sets this; every other constructor
        /// leaves it false.
        /// </summary>
        private bool mSelecting;

        public MouseTileEventArgs(MouseEventArgs e, Tile t) : base()
        {
            mMouseEventArgs = e;
            mTile = t;
            Location = t.Location;
        }

        public MouseTileEventArgs(MouseEventArgs e, TilePoint tp) : this(e, tp, false)
        {
        }

        /// <summary>
        /// Selecting is true while the control lets the user select tiles.
        /// </summary>
        public MouseTileEventArgs(MouseEventArgs e, TilePoint tp, bool selecting) : this(e, new Tile(tp))
        {
            mSelecting = selecting;
        }

        /// <summary>
        /// Here z1 becomes the tile point's Z and z2 becomes the single layer value.
        /// </summary>
        public MouseTileEventArgs(MouseEventArgs e, int x, int y, int z1, int z2) : this(e, new Tile(x, y, z1, z2))
        {
        }

        public MouseEventArgs MouseEventArgs
        {
            get { return mMouseEventArgs; }
            set { mMouseEventArgs = value; }
        }

        public Tile Item
        {
            get { return mTile; }
            set { mTile = value; }
        }

        public bool Selecting
        {
            get { return mSelecting; }
        }
    }
}
