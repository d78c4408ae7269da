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
            TilePoint b = new TilePoint(1, 2, 0);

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

        [Fact]
        public void UndoKeepsTheFirstValueAndANewEditDropsRedo()
        {
            TileEditor editor = new TileEditor();
            editor.ApplyAndClearUndoGroup();
            Assert.Null(editor.Undo());

            for (int value = 1; value <= 2; value++)
            {
                editor.AddTileToUndoGroup(new UndoTile(new TilePoint(0, 0, 0), editor[0, 0, 0]));
                editor[0, 0, 0] = value;
            }
            editor.ApplyAndClearUndoGroup();
            editor.Undo();
            Assert.Equal(0, editor[0, 0, 0]);

            editor.AddTileToUndoGroup(new UndoTile(new TilePoint(1, 1, 0), 0));
            editor[1, 1, 0] = 3;
            editor.ApplyAndClearUndoGroup();
            Assert.Null(editor.Redo());
            Assert.Equal(1, editor.UndoCount);
        }
    }
}
