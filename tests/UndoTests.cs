using Teltavik.TileEditor;
using Xunit;

namespace TileEditorTests
{
    public class UndoTests
    {
        [Fact]
        public void GroupedChangesUndoAndRedoTogether()
        {
            TileEditor editor = new TileEditor();
            editor.MapLayers = 2;
            TilePoint a = new TilePoint(1, 2, 1);
            TilePoint b = new TilePoint(3, 4, 0);

            editor.AddTileToUndoGroup(new UndoTile(a, editor[a]));
            editor.SetTile(a, 7);
            editor.AddTileToUndoGroup(new UndoTile(b, editor[b]));
            editor[b] = 9;
            editor.ApplyAndClearUndoGroup();

            editor.Undo();
            Assert.Equal(0, editor[a]);
            Assert.Equal(0, editor[b]);
            editor.Redo();
            Assert.Equal(7, editor[a]);
            Assert.Equal(9, editor[b]);
        }
    }
}
