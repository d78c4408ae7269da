/*
 * Pairs a map location with an array of layer values, and the indexer reads or writes one int per
 * layer.
 */
namespace Teltavik.TileEditor
{
    public delegate void MouseTileEventHandler(object sender, MouseTileEventArgs e);

    [System.Serializable]
    public struct Tile
    {
        private TilePoint mLocation;
        /// <summary>
        /// The struct holds this array by reference, so a copied Tile shares it. Writing through
        /// the indexer of a copy changes the original's values too.
        /// </summary>
        private int[] mValue;

        public Tile(TilePoint tp, params int[] value)
        {
            mLocation = tp;
            mValue = value;
        }
        
        public Tile(int x, int y, int z, params int[] value)
        {
            mLocation = new TilePoint(x,y,z);
            mValue = value;
        }

        public TilePoint Location
        {
            get { return mLocation; }
            set { mLocation = value; }
        }

        public int this[int z]
        {
            get { return mValue[z]; }
            set { mValue[z] = value; }
        }

        public int[] Values
        {
            get { return mValue; }
            set { mValue = value; }
        }

        public override string ToString()
        {
            // Lists the location, then the values joined by commas.
            return string.Format("{0} Value = {1}",mLocation.ToString(),string.Join(", ", mValue));
        }
    }
}
