using System.Drawing;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using Teltavik.TileEditor;
using Tests;
using Xunit;

namespace TileEditorTests
{
    public class EditorTests
    {
        [Fact]
        public void StartsWithPaletteAndEmptyMapAndExits()
        {
            Host h = new Host();
            Assert.Equal("Testing Editor", h.Form.Text);
            Bitmap palette = new Bitmap(224, 512);
            h.Form.Controls["imgTileSelection"].DrawToBitmap(palette, new Rectangle(0, 0, 224, 512));
            // The left tile starts as tile 1, in column 0, row 1 of the palette.
            Assert.Equal(palette.GetPixel(16, 48), Host.Colour(h.Picture("imgLeft")));
            Assert.Equal(new Size(31, 31), h.Map.MapSize);
            Assert.Equal(2, h.Map.MapLayers);
            Assert.Equal(new[] { 0, 0 }, h.Map.GetTileLayers(new TilePoint(30, 30, 0)));

            Timer timer = new Timer();
            timer.Tick += delegate
            {
                timer.Stop();
                h.Menu("fileToolStripMenuItem", "exitToolStripMenuItem");
            };
            timer.Start();
            Application.Run(h.Form);
            Assert.True(h.Form.IsDisposed);
        }

        [Fact]
        public void PaletteClicksPickLeftAndRightTiles()
        {
            Host h = new Host();
            Bitmap palette = new Bitmap(224, 512);
            h.Form.Controls["imgTileSelection"].DrawToBitmap(palette, new Rectangle(0, 0, 224, 512));

            h.Pick(MouseButtons.Left, 70, 100);
            h.Pick(MouseButtons.Right, 200, 500);
            Assert.Equal(palette.GetPixel(70, 100), Host.Colour(h.Picture("imgLeft")));
            Assert.Equal(palette.GetPixel(200, 500), Host.Colour(h.Picture("imgRight")));

            h.Drag(MouseButtons.Left, 0, 0);
            h.Drag(MouseButtons.Right, 1, 0);
            Assert.Equal(35, h.Map[0, 0, 1]);
            Assert.Equal(111, h.Map[1, 0, 1]);
        }

        [Fact]
        public void PaintsLayerOneOrLayerZeroWithShiftAndPreviewsFollowTheMouse()
        {
            Host h = new Host();
            h.Pick(MouseButtons.Left, 70, 100);
            h.Pick(MouseButtons.Right, 40, 40);

            h.Drag(MouseButtons.Left, 0, 0, 1, 0, 2, 1);
            h.Drag(MouseButtons.Right, 0, 2);
            h.Shift(true);
            h.Drag(MouseButtons.Left, 1, 1);
            h.Shift(false);

            Assert.Equal(new[] { 0, 35 }, h.Map.GetTileLayers(new TilePoint(0, 0, 0)));
            Assert.Equal(new[] { 0, 35 }, h.Map.GetTileLayers(new TilePoint(1, 0, 0)));
            Assert.Equal(new[] { 0, 35 }, h.Map.GetTileLayers(new TilePoint(2, 1, 0)));
            Assert.Equal(new[] { 0, 0 }, h.Map.GetTileLayers(new TilePoint(2, 0, 0)));
            Assert.Equal(new[] { 0, 17 }, h.Map.GetTileLayers(new TilePoint(0, 2, 0)));
            Assert.Equal(new[] { 35, 0 }, h.Map.GetTileLayers(new TilePoint(1, 1, 0)));

            h.Map[1, 1, 1] = 17;
            Host.Call(h.Map, "OnMouseMove", Host.Mouse(MouseButtons.None, 1, 1));
            Assert.Equal(Host.Colour(h.Picture("imgLeft")), Host.Colour(h.Picture("imgLayer0")));
            Assert.Equal(Host.Colour(h.Picture("imgRight")), Host.Colour(h.Picture("imgLayer1")));
        }

        [Fact]
        public void OneStrokeIsOneUndoStep()
        {
            Host h = new Host();
            h.Drag(MouseButtons.Left, 0, 0, 1, 0, 2, 0);
            h.Drag(MouseButtons.Left, 5, 5);
            Assert.Equal(2, h.Map.UndoCount);

            h.Menu("editToolStripMenuItem", "undoToolStripMenuItem");
            h.Button("undoToolStripButton").PerformClick();
            Assert.Equal(0, h.Map[1, 0, 1]);
            Assert.Equal(0, h.Map[5, 5, 1]);

            h.Button("redoToolStripButton").PerformClick();
            Assert.Equal(new[] { 1, 1, 1, 0 }, new[] { h.Map[0, 0, 1], h.Map[1, 0, 1], h.Map[2, 0, 1], h.Map[5, 5, 1] });
            h.Menu("editToolStripMenuItem", "redoToolStripMenuItem");
            Assert.Equal(1, h.Map[5, 5, 1]);
        }

        [Fact]
        public void SelectToolSelectsWithoutPainting()
        {
            Host h = new Host();
            ToolStripButton select = h.Button("selectToolStripButton");
            select.PerformClick();
            Assert.True(h.Map.AllowSelect);
            h.Map[1, 1, 0] = 1;

            h.Drag(MouseButtons.Left, 1, 1, 2, 1, 2, 2);
            Assert.Equal(4, h.Map.SelectedTiles.Count);
            Assert.Equal(0, h.Map[1, 1, 1]);
            Assert.Equal(0, h.Map.UndoCount);
            // A selected tile shows its image inverted.
            Color tile = Host.Colour(h.Picture("imgLeft"));
            string file = Path.GetTempFileName();
            h.Map.SaveMemoryImage(file);
            using (Bitmap image = new Bitmap(file))
                Assert.Equal(Color.FromArgb(255 - tile.R, 255 - tile.G, 255 - tile.B), image.GetPixel(48, 48));

            Host.Call(h.Map, "OnKeyDown", new KeyEventArgs(Keys.ControlKey | Keys.Control));
            h.Drag(MouseButtons.Left, 5, 5);
            Host.Call(h.Map, "OnKeyUp", new KeyEventArgs(Keys.ControlKey));
            Assert.Equal(5, h.Map.SelectedTiles.Count);
            Assert.True(h.Map.IsTileSelected(5, 5));

            h.Drag(MouseButtons.Left, 0, 0);
            Assert.Equal(new[] { new TilePoint(0, 0, 0) }, h.Map.SelectedTiles);

            select.PerformClick();
            Assert.False(h.Map.AllowSelect);
            Assert.Empty(h.Map.SelectedTiles);
        }

        [Fact]
        public void ClearAndNewEmptyTheMapAndNewForgetsTheFile()
        {
            Host h = new Host();
            h.SetField("mFilename", "map.dat");
            h.Drag(MouseButtons.Left, 3, 3);
            h.Menu("editToolStripMenuItem", "clearMapToolStripMenuItem");
            Assert.Equal(0, h.Map[3, 3, 1]);
            Assert.Equal("map.dat", h.Field("mFilename"));

            h.Drag(MouseButtons.Left, 4, 4);
            h.Button("newToolStripButton").PerformClick();
            Assert.Equal(0, h.Map[4, 4, 1]);
            Form box = Host.Modal(() => h.Menu("fileToolStripMenuItem", "saveToolStripMenuItem"));
            Assert.Equal("Save As", box.Text);
        }

        [Fact]
        public void SavedMapIs7688BytesAndOpensToTheSameTiles()
        {
            Host h = new Host();
            string file = Path.GetTempFileName();
            h.Drag(MouseButtons.Left, 3, 1);
            h.Map[30, 2, 0] = 7;
            h.SetField("mFilename", file);
            h.Button("saveToolStripButton").PerformClick();
            Assert.Equal(7688, new FileInfo(file).Length);

            h.Menu("fileToolStripMenuItem", "newMapToolStripMenuItem");
            Assert.True((bool)Host.Call(h.Form, "OpenMap", file));
            Assert.Equal(1, h.Map[3, 1, 1]);
            Assert.Equal(7, h.Map[30, 2, 0]);
            Assert.Equal(0, h.Map[2, 30, 0]);
        }

        [Fact]
        public void ShortMapFileShowsAnError()
        {
            Host h = new Host();
            string file = Path.GetTempFileName();
            File.WriteAllBytes(file, new byte[10]);
            h.SetField("mFilename", "kept.dat");
            bool opened = true;
            Form box = Host.Modal(() => opened = (bool)Host.Call(h.Form, "OpenMap", file));
            Assert.False(opened);
            Assert.Equal("Error opening map!", Host.MessageText(box));
            Assert.Equal("kept.dat", h.Field("mFilename"));
        }

        [Fact]
        public void ZoomChangesTileAndMapSize()
        {
            Host h = new Host();
            h.Menu("viewToolStripMenuItem", "zoomToolStripMenuItem", "x16ToolStripMenuItem");
            Assert.Equal(new Size(16, 16), h.Map.TileSize);
            Assert.Equal(new Size(496, 496), h.Map.FullMapSize);
            h.Menu("viewToolStripMenuItem", "zoomToolStripMenuItem", "x32ToolStripMenuItem");
            Assert.Equal(new Size(992, 992), h.Map.FullMapSize);
        }

        [Fact]
        public void WheelAndScrollBarsMoveTheViewWithinRange()
        {
            Host h = new Host();
            h.Form.Show();
            int scrolls = 0;
            h.Map.MapScroll += delegate { scrolls++; };

            Host.Call(h.Map, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 10, 10, -120));
            Assert.Equal(new Point(0, 120), h.Map.ViewingPoint);
            Host.Call(h.Map, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 10, 10, 480));
            Assert.Equal(0, h.Map.ViewingPoint.Y);
            Host.Call(h.Map, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 10, 10, -100000));
            Assert.Equal(h.Map.VScroll.Maximum - h.Map.VScroll.LargeChange + 1, h.Map.ViewingPoint.Y);

            Host.Call(h.Map.VScroll, "OnScroll", new ScrollEventArgs(ScrollEventType.ThumbPosition, 32));
            foreach (Control c in h.Map.Controls)
                if (c is HScrollBar)
                    Host.Call(c, "OnScroll", new ScrollEventArgs(ScrollEventType.ThumbPosition, 64));
            Assert.Equal(new Point(64, 32), h.Map.ViewingPoint);
            Assert.Equal(5, scrolls);

            // The mouse now points at the map two columns and one row further on.
            h.Drag(MouseButtons.Left, 0, 0);
            Assert.Equal(1, h.Map[2, 1, 1]);

            // Growing the window by more than the offset brings the view back to the top, no
            // further, and the bar with it.
            h.Form.Height += 100;
            Assert.Equal(new Point(64, 0), h.Map.ViewingPoint);
            Assert.Equal(0, h.Map.VScroll.Value);
            h.Form.Dispose();
        }

        [Fact]
        public void HelpShowsHowToUseAndAbout()
        {
            Host h = new Host();
            Form box = Host.Modal(() => h.Menu("helpToolStripMenuItem", "usingTheDemoToolStripMenuItem"));
            string howToUse = new ResourceManager("Tests.Properties.Resources", typeof(Editor).Assembly).GetString("HowToUse");
            Assert.Contains("Shift", howToUse);
            Assert.Equal(howToUse, Host.MessageText(box));

            box = Host.Modal(() => h.Menu("helpToolStripMenuItem", "aboutTestingEditorToolStripMenuItem"));
            Assert.Equal("About...", box.Text);
            Assert.StartsWith("TileEditor Control", Host.MessageText(box));
        }
    }
}
