using System.Windows.Forms;
using Teltavik.TileEditor;
using Xunit;

namespace TileEditorTests
{
    public class ClipboardTests
    {
        static Host SelectBlock()
        {
            Host h = new Host();
            h.Map[5, 7, 1] = 3;
            h.Map[6, 8, 0] = 4;
            h.Button("selectToolStripButton").PerformClick();
            h.Drag(MouseButtons.Left, 5, 7, 6, 8);
            return h;
        }

        [Fact]
        public void CutBlockPastesOnTheSelectedTileAsOneUndoStepEach()
        {
            Host h = SelectBlock();
            h.Menu("editToolStripMenuItem", "cutToolStripMenuItem");
            Assert.Equal(new[] { 0, 0 }, h.Map.GetTileLayers(new TilePoint(5, 7, 0)));
            Assert.Equal(new[] { 0, 0 }, h.Map.GetTileLayers(new TilePoint(6, 8, 0)));

            h.Drag(MouseButtons.Left, 2, 2);
            h.Menu("editToolStripMenuItem", "pasteToolStripMenuItem");
            Assert.Equal(3, h.Map[2, 2, 1]);
            Assert.Equal(4, h.Map[3, 3, 0]);
            Assert.Equal(2, h.Map.UndoCount);

            h.Map.Undo();
            Assert.Equal(0, h.Map[2, 2, 1]);
            Assert.Equal(0, h.Map[5, 7, 1]);
            h.Map.Undo();
            Assert.Equal(3, h.Map[5, 7, 1]);
            Assert.Equal(4, h.Map[6, 8, 0]);
        }

        [Fact]
        public void PasteDropsTilesPastTheMapEdgeAndNeedsASelection()
        {
            Host h = SelectBlock();
            h.Menu("editToolStripMenuItem", "copyToolStripMenuItem");
            h.Map.UnselectAll();
            h.Menu("editToolStripMenuItem", "pasteToolStripMenuItem");
            Assert.Equal(0, h.Map.UndoCount);

            h.Map.SelectTile(30, 29);
            h.Menu("editToolStripMenuItem", "pasteToolStripMenuItem");
            Assert.Equal(3, h.Map[30, 29, 1]);
            Assert.Equal(0, h.Map[30, 30, 0]);
            h.Map.Undo();
            Assert.Equal(0, h.Map[30, 29, 1]);
        }
    }
}
