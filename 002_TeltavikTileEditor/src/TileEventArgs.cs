using System;
using System.Windows.Forms;

namespace Teltavik.TileEditor
{
    /// <summary>
    /// Event carrying a tile's location and layer, with the paint args to draw it and whether it is
    /// highlighted and selected.
    /// </summary>
    public class TileEventArgs : EventArgs
    {
        private PaintEventArgs mPaintArgs;
        private TilePoint mLocation;
        private bool mHighlighted;
        private bool mSelected;

        public TileEventArgs()
        {
        }

        public TileEventArgs(PaintEventArgs pe, TilePoint tp, bool highlighted, bool selected)
        {
            mPaintArgs = pe;
            mLocation = tp;
            mHighlighted = highlighted;
            mSelected = selected;
        }

        public PaintEventArgs PaintArgs
        {
            get { return mPaintArgs; }
        }

        public TilePoint Location
        {
            get { return mLocation; }
            set { mLocation = value; }
        }

        public bool Highlighted
        {
            get { return mHighlighted; }
        }

        public bool Selected
        {
            get { return mSelected; }
        }
    }
}
