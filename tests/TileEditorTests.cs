using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Teltavik.TileEditor;
using Xunit;

namespace TileEditorTests
{
    public class TileEditorTests
    {
        [Fact]
        public void ResizeKeepsTheOverlappingTilesAndSelection()
        {
            TileEditor map = new TileEditor(4, 4, 2);
            map[1, 2, 1] = 5;
            map[1, 2, 0] = 4;
            map[3, 3, 0] = 6;
            map.SelectTile(1, 2);

            map.MapSize = new Size(2, 3);
            Assert.Equal(new[] { 4, 5 }, map.GetTileLayers(new TilePoint(1, 2, 0)));
            Assert.True(map.IsTileSelected(1, 2));
            map.MapSize = new Size(4, 4);
            Assert.Equal(0, map[3, 3, 0]);
            map.MapLayers = 1;
            Assert.Equal(new[] { 4 }, map.GetTileLayers(new TilePoint(1, 2, 0)));
            Assert.Throws<Exception>(() => map.MapSize = new Size(0, 3));
        }

        [Fact]
        public void ConstructedMapSelectsAndSavesItsPaintedImage()
        {
            TileEditor map = new TileEditor(3, 2, 1);
            map.PaintTile += delegate (object sender, TileEventArgs e)
            {
                if (map[e.Location] == 1)
                    e.PaintArgs.Graphics.FillRectangle(Brushes.Red, e.PaintArgs.ClipRectangle);
            };
            map.SelectAll();
            Assert.Equal(6, map.SelectedTiles.Count);
            map.SetTile(2, 1, 0, 1);

            string file = Path.GetTempFileName();
            map.SaveMemoryImage(file);
            using (Bitmap image = new Bitmap(file))
            {
                Assert.Equal(map.FullMapSize, image.Size);
                // Tile 2 starts at 2 * 32 + 3 * 1 pixels, tile 1 at 1 * 32 + 2 * 1.
                Assert.Equal(Color.Red.ToArgb(), image.GetPixel(67, 34).ToArgb());
                Assert.NotEqual(Color.Red.ToArgb(), image.GetPixel(66, 34).ToArgb());
            }
        }

        [Fact]
        public void HighlightRepaintsTheTileUnderTheMouse()
        {
            TileEditor map = new TileEditor(4, 4, 1);
            map.HighlightTileUnderMouse = true;
            List<TileEventArgs> painted = new List<TileEventArgs>();
            map.PaintTile += delegate (object sender, TileEventArgs e) { painted.Add(e); };

            Host.Call(map, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 71, 38, 0));
            TileEventArgs last = painted[painted.Count - 1];
            Assert.True(last.Highlighted);
            Assert.True(last.Location == new TilePoint(2, 1, 0));

            Host.Call(map, "OnMouseLeave", EventArgs.Empty);
            Assert.False(painted[painted.Count - 1].Highlighted);
            map.SelectTile(2, 1);
            Assert.True(painted[painted.Count - 1].Selected);
        }

        [Fact]
        public void ClickPastTheMapEdgeChangesNothing()
        {
            Host h = new Host();
            h.Menu("viewToolStripMenuItem", "zoomToolStripMenuItem", "x16ToolStripMenuItem");
            // At 16 pixels a tile, row 17 of 32 pixels lies below the map's 31 rows.
            h.Drag(MouseButtons.Left, 1, 17);
            Assert.Equal(0, h.Map.UndoCount);
            h.Button("selectToolStripButton").PerformClick();
            h.Drag(MouseButtons.Left, 1, 17);
            Assert.Empty(h.Map.SelectedTiles);
        }

        [Fact]
        public void DragRectangleFollowsTheMouseAndCtrlKeepsEarlierTiles()
        {
            Host h = new Host();
            h.Button("selectToolStripButton").PerformClick();
            h.Drag(MouseButtons.Left, 1, 1, 3, 3, 2, 2);
            Assert.Equal(4, h.Map.SelectedTiles.Count);
            Assert.False(h.Map.IsTileSelected(3, 3));

            Host.Call(h.Map, "OnKeyDown", new KeyEventArgs(Keys.ControlKey | Keys.Control));
            h.Drag(MouseButtons.Left, 5, 1, 5, 2, 4, 2);
            Assert.Equal(4 + 4, h.Map.SelectedTiles.Count);
            Assert.True(h.Map.IsTileSelected(1, 1));
            Assert.True(h.Map.IsTileSelected(4, 1));
        }
    }
}
