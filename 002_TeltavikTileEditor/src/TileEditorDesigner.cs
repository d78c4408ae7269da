using System.Windows.Forms.Design;

namespace Teltavik.TileEditor
{
    /// <summary>
    /// The designer of the TileEditor control.
    /// </summary>
    public class TileEditorDesigner : ControlDesigner
    {
    }
}
