/*
 * A map cell address made of X, Y and a layer Z, convertible to and from a drawing Point.
 */
using System.Drawing;
using System.ComponentModel;

namespace Teltavik.TileEditor
{
    [System.Serializable]
    public struct TilePoint
    {
        private int mX;
        private int mY;
        private int mZ;

        public TilePoint(Point xy, int z)
        {
            mX = xy.X;
            mY = xy.Y;
            mZ = z;
        }

        public TilePoint(int x, int y, int z) : this(new Point(x,y),z)
        {}

        /// <summary>
        /// X, Y and Z are hidden from property grids, while Location stays visible.
        /// </summary>
        [Browsable(false)]
        public int X
        {
            get { return mX; }
            set { mX = value; }
        }
        [Browsable(false)]
        public int Y
        {
            get { return mY; }
            set { mY = value; }
        }
        [Browsable(false)]
        public int Z
        {
            get { return mZ; }
            set { mZ = value; }
        }
        /// <summary>
        /// Reads and writes only X and Y; Z keeps its value.
        /// </summary>
        public Point Location
        {
            get { return new Point(mX,mY); }
            set { mX = value.X; mY = value.Y; }
        }

        /// <summary>
        /// Compares all three coordinates, so the same cell on two layers is unequal.
        /// </summary>
        public static bool operator==(TilePoint a, TilePoint b)
        {
            if (a.X == b.X && a.Y == b.Y && a.Z == b.Z ) return true;
            return false;
        }

        public static bool operator!=(TilePoint a, TilePoint b)
        {
            return !(a==b);
        }

        /// <summary>
        /// Drops Z, so converting to Point and back gives a Z of 0: (3,4,2) returns as (3,4,0).
        /// </summary>
        public static implicit operator Point(TilePoint tp)
        {
            return new Point(tp.X,tp.Y);
        }

        public static implicit operator TilePoint(Point pt)
        {
            return new TilePoint(pt.X,pt.Y,0);
        }

        public override string ToString()
        {
            return string.Format("X = {0} Y = {1} Z = {2}",X,Y,Z);
        }
    }
}
