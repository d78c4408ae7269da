/*
 * Runs a Windows Forms map editor around a TileEditor control set up in InitializeComponent as a
 * 31 by 31 map with two layers. Clicking the palette picks which tile index each mouse button
 * paints. Mouse events on the editor write that index to layer 1, or to layer 0 while Shift is
 * held, store each old value in the editor's undo group, and commit the group on mouse up. Tile
 * images come from resources named "tile" plus the index and are loaded fresh for each paint and
 * preview. Maps are stored as one 32-bit integer per cell, and mFilename holds the file that a
 * plain Save writes to.
 */
namespace Tests {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using Teltavik.TileEditor;
    
    public class Editor : Form {
        private IContainer components = null;
        
        private MenuStrip MenuStrip;
        
        private ToolStripMenuItem fileToolStripMenuItem;
        
        private ToolStripMenuItem newMapToolStripMenuItem;
        
        private ToolStripSeparator toolStripSeparator1;
        
        private ToolStripMenuItem exitToolStripMenuItem;
        
        private ToolStripMenuItem editToolStripMenuItem;
        
        private ToolStripMenuItem clearMapToolStripMenuItem;
        
        private ToolStripMenuItem helpToolStripMenuItem;
        
        private ToolStripMenuItem aboutTestingEditorToolStripMenuItem;
        
        private PictureBox imgTileSelection;
        
        private TileEditor TileEditor;
        
        private PictureBox imgLeft;
        
        private Label lblLeft;
        
        private Label lblRight;
        
        private PictureBox imgRight;
        
        private PictureBox imgLayer1;
        
        private Label lblLayer0;
        
        private Label lblLayer1;
        
        private PictureBox imgLayer0;
        
        private ToolStripMenuItem viewToolStripMenuItem;
        
        private ToolStripMenuItem zoomToolStripMenuItem;
        
        private ToolStripMenuItem x16ToolStripMenuItem;
        
        private ToolStripMenuItem x32ToolStripMenuItem;
        
        private ToolStrip toolStrip;
        
        private ToolStripButton selectToolStripButton;
        
        private ToolStripButton newToolStripButton;
        
        private ToolStripButton openToolStripButton;
        
        private ToolStripButton saveToolStripButton;
        
        private ToolStripSeparator toolStripSeparator2;
        
        private ToolStripMenuItem openToolStripMenuItem;
        
        private ToolStripSeparator toolStripSeparator3;
        
        private ToolStripMenuItem saveToolStripMenuItem;
        
        private ToolStripMenuItem saveAsToolStripMenuItem;
        
        private ToolStripButton undoToolStripButton;
        
        private ToolStripButton redoToolStripButton;
        
        private ToolStripSeparator toolStripSeparator4;
        
        private ToolStripMenuItem cutToolStripMenuItem;
        
        private ToolStripMenuItem copyToolStripMenuItem;
        
        private ToolStripMenuItem pasteToolStripMenuItem;
        
        private ToolStripMenuItem undoToolStripMenuItem;
        
        private ToolStripMenuItem redoToolStripMenuItem;
        
        private ToolStripSeparator toolStripSeparator5;
        
        private ToolStripMenuItem usingTheDemoToolStripMenuItem;
        
        /// <summary>
        /// Tile index that a left-button press paints, and that is shown in imgLeft; it starts at 1
        /// and changes when the palette is left-clicked.
        /// </summary>
        private int LeftTile = 1;
        
        /// <summary>
        /// Tile index that a right-button press paints, and that is shown in imgRight; it starts at
        /// 0.
        /// </summary>
        private int RightTile = 0;
        
        /// <summary>
        /// Null means the map has no file yet, so Save opens a dialog. It is set only after a load
        /// or save succeeds.
        /// </summary>
        private string mFilename = null;
        
        /// <summary>
        /// Chooses the layer the mouse paints: true means layer 0, false means layer 1.
        /// </summary>
        private bool ShiftDown;
        
        /// <summary>
        /// Set by UserSetTile so that MouseUp commits the undo group only when a press or drag
        /// changed at least one cell.
        /// </summary>
        private bool ATileHasChanged;
        
        /// <summary>
        /// Last cell and layer the mouse moved over. MouseMove compares against it to skip repeated
        /// events in one cell, and RefreshSelectedTiles reads layers 0 and 1 at its X and Y.
        /// </summary>
        private TilePoint LastMouse;

        /// <summary>
        /// InitializeComponent must run first, because RefreshSelectedTiles and ClearMap use the
        /// picture boxes and the TileEditor that it creates.
        /// </summary>
        public Editor() {
            this.InitializeComponent();
            this.RefreshSelectedTiles();
            this.ClearMap();
        }
        
        protected override void Dispose(bool disposing) {
            if ((disposing && (this.components != null))) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Writes 0 straight through the indexer to layers 0 and 1 of every cell. Nothing goes into
        /// the undo group, so this is not undoable.
        /// </summary>
        private void ClearMap() {
            for (int y = 0; (y < this.TileEditor.MapHeight); y++) {
                for (int x = 0; (x < this.TileEditor.MapWidth); x++) {
                    this.TileEditor[x, y, 0] = 0;
                    this.TileEditor[x, y, 1] = 0;
                }
            }
        }
        
        /// <summary>
        /// Looks up the resource named "tile" plus the index, so tile 35 loads "tile35". Each call
        /// hands the caller a bitmap that the caller must dispose.
        /// </summary>
        private Bitmap GetTileImage(int tile) {
            return ((Bitmap)(global::Tests.Properties.Resources.ResourceManager.GetObject(("tile" + tile))));
        }
        
        /// <summary>
        /// Records the cell's old value before overwriting it, so that Undo can restore it once the
        /// group is applied. The previews are refreshed and the change flag is set for MouseUp.
        /// </summary>
        private void UserSetTile(TilePoint tp, int value) {
            this.TileEditor.AddTileToUndoGroup(new UndoTile(tp, this.TileEditor[tp]));
            this.TileEditor.SetTile(tp, value);
            this.RefreshSelectedTiles();
            this.ATileHasChanged = true;
        }
        
        private void RefreshSelectedTiles() {
            // GetTileImage loads new bitmaps, so the ones they replace are disposed.
            foreach (PictureBox img in new PictureBox[] { this.imgLeft, this.imgRight, this.imgLayer0, this.imgLayer1 }) {
                if ((img.Image != null)) {
                    img.Image.Dispose();
                }
            }
            this.imgLeft.Image = this.GetTileImage(this.LeftTile);
            this.imgRight.Image = this.GetTileImage(this.RightTile);
            TilePoint tp = this.LastMouse;
            tp.Z = 0;
            this.imgLayer0.Image = this.GetTileImage(this.TileEditor[tp]);
            tp.Z = 1;
            this.imgLayer1.Image = this.GetTileImage(this.TileEditor[tp]);
        }
        
        /// <summary>
        /// Reads one Int32 per cell in the same order SaveMap writes: x over width, then y over
        /// height, then z over layers, stored at (y, x, z). For 31 by 31 by 2 that is 1922 values.
        /// Any exception shows a message and returns false. Cells read before the failure keep
        /// their new values.
        /// </summary>
        private bool OpenMap(string filename) {
            FileStream fs = null;
            BinaryReader br = null;
            bool returnVal;
            try {
                // FileMode.Open throws when the file is missing, and the catch below handles that
                // case.
                fs = new FileStream(filename, FileMode.Open);
                br = new BinaryReader(fs);
                for (int x = 0; (x < this.TileEditor.MapWidth); x++) {
                    for (int y = 0; (y < this.TileEditor.MapHeight); y++) {
                        for (int z = 0; (z < this.TileEditor.MapLayers); z++) {
                            this.TileEditor.SetTile(y, x, z, br.ReadInt32());
                        }
                    }
                }
                returnVal = true;
            }
            catch (System.Exception) {
                returnVal = false;
                MessageBox.Show("Error opening map!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally {
                if ((br != null)) {
                    br.Close();
                }
                if ((fs != null)) {
                    fs.Close();
                }
            }
            return returnVal;
        }
        
        /// <summary>
        /// Writes the same cell order OpenMap reads, one little-endian Int32 per cell, with no
        /// header. FileMode.Create replaces any existing file. On failure it shows a message and
        /// returns false.
        /// </summary>
        private bool SaveMap(string filename) {
            FileStream fs = null;
            BinaryWriter bw = null;
            bool returnVal;
            try {
                fs = new FileStream(filename, FileMode.Create);
                bw = new BinaryWriter(fs);
                for (int x = 0; (x < this.TileEditor.MapWidth); x++) {
                    for (int y = 0; (y < this.TileEditor.MapHeight); y++) {
                        for (int z = 0; (z < this.TileEditor.MapLayers); z++) {
                            bw.Write(this.TileEditor[y, x, z]);
                        }
                    }
                }
                returnVal = true;
            }
            catch (System.Exception) {
                MessageBox.Show("Error saving map!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                returnVal = false;
            }
            finally {
                if ((bw != null)) {
                    bw.Close();
                }
                if ((fs != null)) {
                    fs.Close();
                }
            }
            return returnVal;
        }
        
        /// <summary>
        /// Clears the filename as well, so the next Save asks where to write.
        /// </summary>
        private void newMapToolStripMenuItem_Click(object sender, EventArgs e) {
            this.mFilename = null;
            this.ClearMap();
        }
        
        private void openToolStripMenuItem_Click(object sender, EventArgs e) {
            OpenFileDialog o = new OpenFileDialog();
            o.Filter = "DAT Files (*.dat)|*.dat";
            if ((o.ShowDialog() == DialogResult.OK)) {
                if (this.OpenMap(o.FileName)) {
                    this.mFilename = o.FileName;
                }
            }
        }
        
        /// <summary>
        /// Shared by Save, Save As and the toolbar Save button. Only the Save As item or a missing
        /// filename opens the dialog, and mFilename changes only if SaveMap succeeds.
        /// </summary>
        private void saveToolStripMenuItem_Click(object sender, EventArgs e) {
            if (((sender == this.saveAsToolStripMenuItem) 
                        || (this.mFilename == null))) {
                SaveFileDialog o = new SaveFileDialog();
                o.Filter = "DAT Files (*.dat)|*.dat";
                if ((o.ShowDialog() == DialogResult.OK)) {
                    if (this.SaveMap(o.FileName)) {
                        this.mFilename = o.FileName;
                    }
                }
            }
            else {
                this.SaveMap(this.mFilename);
            }
        }
        
        private void exitToolStripMenuItem_Click(object sender, EventArgs e) {
            Application.Exit();
        }
        
        private void undoToolStripButton_Click(object sender, EventArgs e) {
            this.TileEditor.Undo();
        }
        
        private void redoToolStripButton_Click(object sender, EventArgs e) {
            this.TileEditor.Redo();
        }
        
        /// <summary>
        /// First commits any pending group. It then records the selected cells and commits them as
        /// their own undo step, before copying and overwriting them, so a single Undo restores the
        /// cut cells.
        /// </summary>
        private void cutToolStripMenuItem_Click(object sender, EventArgs e) {
            this.TileEditor.ApplyAndClearUndoGroup();
            this.TileEditor.AddSelectionToUndoGroup();
            this.TileEditor.ApplyAndClearUndoGroup();
            this.TileEditor.CopySelectedTiles();
            // The two-element zero array lines up with the two map layers set in
            // InitializeComponent.
            this.TileEditor.SetSelectedTiles(new int[] {
                        0,
                        0});
        }
        
        private void copyToolStripMenuItem_Click(object sender, EventArgs e) {
            this.TileEditor.CopySelectedTiles();
        }
        
        /// <summary>
        /// Records the cells the paste will cover as a separate undo step before PasteSelectedTiles
        /// overwrites them.
        /// </summary>
        private void pasteToolStripMenuItem_Click(object sender, EventArgs e) {
            this.TileEditor.ApplyAndClearUndoGroup();
            this.TileEditor.AddTilesToUndoGroup(this.TileEditor.PastingSelectionArea);
            this.TileEditor.ApplyAndClearUndoGroup();
            this.TileEditor.PasteSelectedTiles();
        }
        
        private void clearMapToolStripMenuItem_Click(object sender, EventArgs e) {
            this.ClearMap();
        }
        
        private void x16ToolStripMenuItem_Click(object sender, EventArgs e) {
            this.TileEditor.TileSize = new Size(16, 16);
        }
        
        private void x32ToolStripMenuItem_Click(object sender, EventArgs e) {
            this.TileEditor.TileSize = new Size(32, 32);
        }
        
        private void usingTheDemoToolStripMenuItem_Click(object sender, EventArgs e) {
            MessageBox.Show(Tests.Properties.Resources.HowToUse, "How to use the Demo", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        
        private void aboutTestingEditorToolStripMenuItem_Click(object sender, EventArgs e) {
            MessageBox.Show("TileEditor Control\nCopyright Sam Lee 2008\nhttp://www.tileeditor.example", "About...", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        
        /// <summary>
        /// CheckOnClick has already toggled Checked when Click fires, so this copies the new state.
        /// Turning select off also clears the selection.
        /// </summary>
        private void selectToolStripButton_Click(object sender, EventArgs e) {
            this.TileEditor.AllowSelect = this.selectToolStripButton.Checked;
            if ((this.TileEditor.AllowSelect == false)) {
                this.TileEditor.UnselectAll();
            }
        }
        
        /// <summary>
        /// KeyPreview is set, so the form sees these keys even when a child control has focus.
        /// Releasing any key clears ShiftDown.
        /// </summary>
        private void Editor_KeyDown(object sender, KeyEventArgs e) {
            if (e.Shift) {
                this.ShiftDown = true;
            }
        }
        
        private void Editor_KeyUp(object sender, KeyEventArgs e) {
            this.ShiftDown = false;
        }
        
        /// <summary>
        /// The source rectangle is always the 32 by 32 tile bitmap. It is stretched into the clip
        /// rectangle, so the 16x16 zoom draws it at half size. Selected cells are drawn inverted.
        /// </summary>
        private void TileEditor_PaintTile(object sender, TileEventArgs e) {
            int tile = this.TileEditor[e.Location];
            // Works on a clone so whatever InvertBitmap does stays off the bitmap from
            // GetTileImage. Each of these bitmaps is new on every paint, so each is disposed.
            Bitmap img = this.GetTileImage(tile);
            Bitmap bmp = ((Bitmap)(img.Clone()));
            img.Dispose();
            if (e.Selected) {
                Bitmap inverted = TileEditor.InvertBitmap(bmp);
                e.PaintArgs.Graphics.DrawImage(inverted, e.PaintArgs.ClipRectangle, new Rectangle(0, 0, 32, 32), GraphicsUnit.Pixel);
                inverted.Dispose();
            }
            else {
                e.PaintArgs.Graphics.DrawImage(bmp, e.PaintArgs.ClipRectangle, new Rectangle(0, 0, 32, 32), GraphicsUnit.Pixel);
            }
            bmp.Dispose();
        }
        
        /// <summary>
        /// Resets the change flag and starts an empty undo group for this stroke. Presses made
        /// while selecting are ignored. Buttons other than left and right change nothing.
        /// </summary>
        private void TileEditor_MouseDown(object sender, MouseTileEventArgs e) {
            this.ATileHasChanged = false;
            if (e.Selecting) {
                return;
            }
            TilePoint tp = e.Location;
            if (this.ShiftDown) {
                tp.Z = 0;
            }
            else {
                tp.Z = 1;
            }
            this.TileEditor.ClearUndoGroup();
            if ((e.MouseEventArgs.Button == MouseButtons.Left)) {
                this.UserSetTile(tp, this.LeftTile);
            }
            else {
                if ((e.MouseEventArgs.Button == MouseButtons.Right)) {
                    this.UserSetTile(tp, this.RightTile);
                }
            }
        }
        
        private void TileEditor_MouseMove(object sender, MouseTileEventArgs e) {
            if (e.Selecting) {
                return;
            }
            TilePoint tp = e.Location;
            if (this.ShiftDown) {
                tp.Z = 0;
            }
            else {
                tp.Z = 1;
            }
            // TilePoint includes Z, so pressing or releasing Shift over the same cell also counts
            // as a move. While no button is held, this only updates LastMouse and the layer
            // previews.
            if ((tp != this.LastMouse)) {
                if ((e.MouseEventArgs.Button == MouseButtons.Left)) {
                    this.UserSetTile(tp, this.LeftTile);
                }
                else {
                    if ((e.MouseEventArgs.Button == MouseButtons.Right)) {
                        this.UserSetTile(tp, this.RightTile);
                    }
                }
                this.LastMouse = tp;
                this.RefreshSelectedTiles();
            }
        }
        
        /// <summary>
        /// Commits the stroke's recorded old values as one undo step. If nothing changed, the group
        /// is left alone and is cleared at the next MouseDown.
        /// </summary>
        private void TileEditor_MouseUp(object sender, MouseTileEventArgs e) {
            if (this.ATileHasChanged) {
                this.TileEditor.ApplyAndClearUndoGroup();
            }
        }
        
        /// <summary>
        /// Copies the part of the tiles sheet under the clip rectangle to the same place, one to
        /// one, so palette coordinates match sheet pixels.
        /// </summary>
        private void imgTileSelection_Paint(object sender, PaintEventArgs e) {
            e.Graphics.DrawImage(global::Tests.Properties.Resources.tiles, e.ClipRectangle, e.ClipRectangle, GraphicsUnit.Pixel);
        }
        
        private void imgTileSelection_MouseDown(object sender, MouseEventArgs e) {
            if ((e.Button == MouseButtons.Left)) {
                // Palette cells are 32 pixels, numbered down each column of 16. A click at (70,
                // 100) gives column 2 and row 3, so the tile is 3 + 2 * 16 = 35.
                this.LeftTile = ((e.Y / 32) 
                            + ((e.X / 32) * 16));
            }
            else {
                if ((e.Button == MouseButtons.Right)) {
                    this.RightTile = ((e.Y / 32) 
                                + ((e.X / 32) * 16));
                }
            }
            this.RefreshSelectedTiles();
        }
        
        /// <summary>
        /// Builds the menus, the toolbar, the previews and the palette, and links them to the
        /// handlers above. Several items share one handler, such as the Undo menu item and the Undo
        /// button. It also sets the TileEditor's map size, its two layers and its 32-pixel tiles,
        /// which the code above depends on.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Editor));
            this.MenuStrip = new MenuStrip();
            this.fileToolStripMenuItem = new ToolStripMenuItem();
            this.newMapToolStripMenuItem = new ToolStripMenuItem();
            this.openToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.saveToolStripMenuItem = new ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.exitToolStripMenuItem = new ToolStripMenuItem();
            this.editToolStripMenuItem = new ToolStripMenuItem();
            this.undoToolStripMenuItem = new ToolStripMenuItem();
            this.redoToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this.cutToolStripMenuItem = new ToolStripMenuItem();
            this.copyToolStripMenuItem = new ToolStripMenuItem();
            this.pasteToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator5 = new ToolStripSeparator();
            this.clearMapToolStripMenuItem = new ToolStripMenuItem();
            this.viewToolStripMenuItem = new ToolStripMenuItem();
            this.zoomToolStripMenuItem = new ToolStripMenuItem();
            this.x16ToolStripMenuItem = new ToolStripMenuItem();
            this.x32ToolStripMenuItem = new ToolStripMenuItem();
            this.helpToolStripMenuItem = new ToolStripMenuItem();
            this.aboutTestingEditorToolStripMenuItem = new ToolStripMenuItem();
            this.lblLeft = new Label();
            this.lblRight = new Label();
            this.lblLayer0 = new Label();
            this.lblLayer1 = new Label();
            this.toolStrip = new ToolStrip();
            this.newToolStripButton = new ToolStripButton();
            this.openToolStripButton = new ToolStripButton();
            this.saveToolStripButton = new ToolStripButton();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.selectToolStripButton = new ToolStripButton();
            this.undoToolStripButton = new ToolStripButton();
            this.redoToolStripButton = new ToolStripButton();
            this.TileEditor = new TileEditor();
            this.imgLayer1 = new PictureBox();
            this.imgLayer0 = new PictureBox();
            this.imgRight = new PictureBox();
            this.imgLeft = new PictureBox();
            this.imgTileSelection = new PictureBox();
            this.usingTheDemoToolStripMenuItem = new ToolStripMenuItem();
            this.MenuStrip.SuspendLayout();
            this.toolStrip.SuspendLayout();
            ((ISupportInitialize)(this.imgLayer1)).BeginInit();
            ((ISupportInitialize)(this.imgLayer0)).BeginInit();
            ((ISupportInitialize)(this.imgRight)).BeginInit();
            ((ISupportInitialize)(this.imgLeft)).BeginInit();
            ((ISupportInitialize)(this.imgTileSelection)).BeginInit();
            this.SuspendLayout();
            // 
            // MenuStrip
            // 
            this.MenuStrip.Items.AddRange(new ToolStripItem[] {
                        this.fileToolStripMenuItem,
                        this.editToolStripMenuItem,
                        this.viewToolStripMenuItem,
                        this.helpToolStripMenuItem});
            this.MenuStrip.Location = new Point(0, 0);
            this.MenuStrip.Name = "MenuStrip";
            this.MenuStrip.Size = new Size(710, 24);
            this.MenuStrip.TabIndex = 0;
            this.MenuStrip.Text = "MenuStrip";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                        this.newMapToolStripMenuItem,
                        this.openToolStripMenuItem,
                        this.toolStripSeparator3,
                        this.saveToolStripMenuItem,
                        this.saveAsToolStripMenuItem,
                        this.toolStripSeparator1,
                        this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new Size(37, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // newMapToolStripMenuItem
            // 
            this.newMapToolStripMenuItem.Image = global::Tests.Properties.Resources._new;
            this.newMapToolStripMenuItem.Name = "newMapToolStripMenuItem";
            this.newMapToolStripMenuItem.Size = new Size(125, 22);
            this.newMapToolStripMenuItem.Text = "New Map";
            this.newMapToolStripMenuItem.Click += new EventHandler(this.newMapToolStripMenuItem_Click);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Image = global::Tests.Properties.Resources.openfile;
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new Size(125, 22);
            this.openToolStripMenuItem.Text = "Open";
            this.openToolStripMenuItem.Click += new EventHandler(this.openToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new Size(122, 6);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Image = global::Tests.Properties.Resources.savefile;
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Size = new Size(125, 22);
            this.saveToolStripMenuItem.Text = "Save";
            this.saveToolStripMenuItem.Click += new EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Size = new Size(125, 22);
            this.saveAsToolStripMenuItem.Text = "Save As...";
            this.saveAsToolStripMenuItem.Click += new EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(122, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new Size(125, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                        this.undoToolStripMenuItem,
                        this.redoToolStripMenuItem,
                        this.toolStripSeparator4,
                        this.cutToolStripMenuItem,
                        this.copyToolStripMenuItem,
                        this.pasteToolStripMenuItem,
                        this.toolStripSeparator5,
                        this.clearMapToolStripMenuItem});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new Size(39, 20);
            this.editToolStripMenuItem.Text = "Edit";
            // 
            // undoToolStripMenuItem
            // 
            this.undoToolStripMenuItem.Image = global::Tests.Properties.Resources.undo;
            this.undoToolStripMenuItem.Name = "undoToolStripMenuItem";
            this.undoToolStripMenuItem.ShortcutKeys = ((Keys)((Keys.Control | Keys.Z)));
            this.undoToolStripMenuItem.Size = new Size(144, 22);
            this.undoToolStripMenuItem.Text = "Undo";
            this.undoToolStripMenuItem.Click += new EventHandler(this.undoToolStripButton_Click);
            // 
            // redoToolStripMenuItem
            // 
            this.redoToolStripMenuItem.Image = global::Tests.Properties.Resources.redo;
            this.redoToolStripMenuItem.Name = "redoToolStripMenuItem";
            this.redoToolStripMenuItem.ShortcutKeys = ((Keys)((Keys.Control | Keys.Y)));
            this.redoToolStripMenuItem.Size = new Size(144, 22);
            this.redoToolStripMenuItem.Text = "Redo";
            this.redoToolStripMenuItem.Click += new EventHandler(this.redoToolStripButton_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new Size(141, 6);
            // 
            // cutToolStripMenuItem
            // 
            this.cutToolStripMenuItem.Image = global::Tests.Properties.Resources.cut;
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            this.cutToolStripMenuItem.ShortcutKeys = ((Keys)((Keys.Control | Keys.X)));
            this.cutToolStripMenuItem.Size = new Size(144, 22);
            this.cutToolStripMenuItem.Text = "Cut";
            this.cutToolStripMenuItem.Click += new EventHandler(this.cutToolStripMenuItem_Click);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Image = global::Tests.Properties.Resources.copy;
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeys = ((Keys)((Keys.Control | Keys.C)));
            this.copyToolStripMenuItem.Size = new Size(144, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Image = global::Tests.Properties.Resources.paste;
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.ShortcutKeys = ((Keys)((Keys.Control | Keys.V)));
            this.pasteToolStripMenuItem.Size = new Size(144, 22);
            this.pasteToolStripMenuItem.Text = "Paste";
            this.pasteToolStripMenuItem.Click += new EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new Size(141, 6);
            // 
            // clearMapToolStripMenuItem
            // 
            this.clearMapToolStripMenuItem.Image = global::Tests.Properties.Resources.delete;
            this.clearMapToolStripMenuItem.Name = "clearMapToolStripMenuItem";
            this.clearMapToolStripMenuItem.Size = new Size(144, 22);
            this.clearMapToolStripMenuItem.Text = "Clear Map";
            this.clearMapToolStripMenuItem.Click += new EventHandler(this.clearMapToolStripMenuItem_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                        this.zoomToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new Size(44, 20);
            this.viewToolStripMenuItem.Text = "View";
            // 
            // zoomToolStripMenuItem
            // 
            this.zoomToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                        this.x16ToolStripMenuItem,
                        this.x32ToolStripMenuItem});
            this.zoomToolStripMenuItem.Name = "zoomToolStripMenuItem";
            this.zoomToolStripMenuItem.Size = new Size(152, 22);
            this.zoomToolStripMenuItem.Text = "Zoom";
            // 
            // x16ToolStripMenuItem
            // 
            this.x16ToolStripMenuItem.Name = "x16ToolStripMenuItem";
            this.x16ToolStripMenuItem.Size = new Size(103, 22);
            this.x16ToolStripMenuItem.Text = "16x16";
            this.x16ToolStripMenuItem.Click += new EventHandler(this.x16ToolStripMenuItem_Click);
            // 
            // x32ToolStripMenuItem
            // 
            this.x32ToolStripMenuItem.Name = "x32ToolStripMenuItem";
            this.x32ToolStripMenuItem.Size = new Size(103, 22);
            this.x32ToolStripMenuItem.Text = "32x32";
            this.x32ToolStripMenuItem.Click += new EventHandler(this.x32ToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                        this.usingTheDemoToolStripMenuItem,
                        this.aboutTestingEditorToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new Size(44, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // aboutTestingEditorToolStripMenuItem
            // 
            this.aboutTestingEditorToolStripMenuItem.Name = "aboutTestingEditorToolStripMenuItem";
            this.aboutTestingEditorToolStripMenuItem.Size = new Size(192, 22);
            this.aboutTestingEditorToolStripMenuItem.Text = "About Testing Editor...";
            this.aboutTestingEditorToolStripMenuItem.Click += new EventHandler(this.aboutTestingEditorToolStripMenuItem_Click);
            // 
            // lblLeft
            // 
            this.lblLeft.AutoSize = true;
            this.lblLeft.Location = new Point(9, 605);
            this.lblLeft.Name = "lblLeft";
            this.lblLeft.Size = new Size(28, 13);
            this.lblLeft.TabIndex = 4;
            this.lblLeft.Text = "Left:";
            // 
            // lblRight
            // 
            this.lblRight.AutoSize = true;
            this.lblRight.Location = new Point(47, 605);
            this.lblRight.Name = "lblRight";
            this.lblRight.Size = new Size(35, 13);
            this.lblRight.TabIndex = 5;
            this.lblRight.Text = "Right:";
            // 
            // lblLayer0
            // 
            this.lblLayer0.AutoSize = true;
            this.lblLayer0.Location = new Point(140, 604);
            this.lblLayer0.Name = "lblLayer0";
            this.lblLayer0.Size = new Size(45, 13);
            this.lblLayer0.TabIndex = 9;
            this.lblLayer0.Text = "Layer 0:";
            // 
            // lblLayer1
            // 
            this.lblLayer1.AutoSize = true;
            this.lblLayer1.Location = new Point(191, 604);
            this.lblLayer1.Name = "lblLayer1";
            this.lblLayer1.Size = new Size(45, 13);
            this.lblLayer1.TabIndex = 8;
            this.lblLayer1.Text = "Layer 1:";
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new ToolStripItem[] {
                        this.newToolStripButton,
                        this.openToolStripButton,
                        this.saveToolStripButton,
                        this.toolStripSeparator2,
                        this.selectToolStripButton,
                        this.undoToolStripButton,
                        this.redoToolStripButton});
            this.toolStrip.Location = new Point(0, 24);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new Size(710, 25);
            this.toolStrip.TabIndex = 11;
            this.toolStrip.Text = "toolStrip";
            // 
            // newToolStripButton
            // 
            this.newToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.newToolStripButton.Image = global::Tests.Properties.Resources._new;
            this.newToolStripButton.ImageTransparentColor = Color.Magenta;
            this.newToolStripButton.Name = "newToolStripButton";
            this.newToolStripButton.Size = new Size(23, 22);
            this.newToolStripButton.ToolTipText = "New";
            this.newToolStripButton.Click += new EventHandler(this.newMapToolStripMenuItem_Click);
            // 
            // openToolStripButton
            // 
            this.openToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.openToolStripButton.Image = global::Tests.Properties.Resources.openfile;
            this.openToolStripButton.ImageTransparentColor = Color.Magenta;
            this.openToolStripButton.Name = "openToolStripButton";
            this.openToolStripButton.Size = new Size(23, 22);
            this.openToolStripButton.ToolTipText = "Open";
            this.openToolStripButton.Click += new EventHandler(this.openToolStripMenuItem_Click);
            // 
            // saveToolStripButton
            // 
            this.saveToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.saveToolStripButton.Image = global::Tests.Properties.Resources.savefile;
            this.saveToolStripButton.ImageTransparentColor = Color.Magenta;
            this.saveToolStripButton.Name = "saveToolStripButton";
            this.saveToolStripButton.Size = new Size(23, 22);
            this.saveToolStripButton.ToolTipText = "Save";
            this.saveToolStripButton.Click += new EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(6, 25);
            // 
            // selectToolStripButton
            // 
            this.selectToolStripButton.CheckOnClick = true;
            this.selectToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.selectToolStripButton.Image = global::Tests.Properties.Resources.pointer;
            this.selectToolStripButton.ImageTransparentColor = Color.Magenta;
            this.selectToolStripButton.Name = "selectToolStripButton";
            this.selectToolStripButton.Size = new Size(23, 22);
            this.selectToolStripButton.ToolTipText = "Select";
            this.selectToolStripButton.Click += new EventHandler(this.selectToolStripButton_Click);
            // 
            // undoToolStripButton
            // 
            this.undoToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.undoToolStripButton.Image = global::Tests.Properties.Resources.undo;
            this.undoToolStripButton.ImageTransparentColor = Color.Magenta;
            this.undoToolStripButton.Name = "undoToolStripButton";
            this.undoToolStripButton.Size = new Size(23, 22);
            this.undoToolStripButton.Click += new EventHandler(this.undoToolStripButton_Click);
            // 
            // redoToolStripButton
            // 
            this.redoToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.redoToolStripButton.Image = global::Tests.Properties.Resources.redo;
            this.redoToolStripButton.ImageTransparentColor = Color.Magenta;
            this.redoToolStripButton.Name = "redoToolStripButton";
            this.redoToolStripButton.Size = new Size(23, 22);
            this.redoToolStripButton.Click += new EventHandler(this.redoToolStripButton_Click);
            // 
            // TileEditor
            // 
            this.TileEditor.AllowDrop = true;
            this.TileEditor.AllowSelect = false;
            this.TileEditor.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
                                | AnchorStyles.Left) 
                                | AnchorStyles.Right)));
            this.TileEditor.HighlightTileUnderMouse = false;
            this.TileEditor.Location = new Point(242, 52);
            this.TileEditor.MapHeight = 31;
            this.TileEditor.MapLayers = 2;
            this.TileEditor.MapSize = new Size(31, 31);
            this.TileEditor.MapWidth = 31;
            this.TileEditor.Name = "TileEditor";
            this.TileEditor.ScrollBars = ScrollBars.Both;
            this.TileEditor.Size = new Size(456, 565);
            this.TileEditor.TabIndex = 2;
            this.TileEditor.TileHeight = 32;
            this.TileEditor.TileSize = new Size(32, 32);
            this.TileEditor.TileSpacing = 0;
            this.TileEditor.TileWidth = 32;
            this.TileEditor.ViewingPoint = new Point(0, 0);
            this.TileEditor.MouseDown += new EventHandler<MouseTileEventArgs>(this.TileEditor_MouseDown);
            this.TileEditor.MouseUp += new EventHandler<MouseTileEventArgs>(this.TileEditor_MouseUp);
            this.TileEditor.MouseMove += new EventHandler<MouseTileEventArgs>(this.TileEditor_MouseMove);
            this.TileEditor.PaintTile += new EventHandler<TileEventArgs>(this.TileEditor_PaintTile);
            // 
            // imgLayer1
            // 
            this.imgLayer1.BorderStyle = BorderStyle.FixedSingle;
            this.imgLayer1.Location = new Point(204, 570);
            this.imgLayer1.Name = "imgLayer1";
            this.imgLayer1.Size = new Size(32, 32);
            this.imgLayer1.TabIndex = 10;
            this.imgLayer1.TabStop = false;
            // 
            // imgLayer0
            // 
            this.imgLayer0.BorderStyle = BorderStyle.FixedSingle;
            this.imgLayer0.Location = new Point(166, 570);
            this.imgLayer0.Name = "imgLayer0";
            this.imgLayer0.Size = new Size(32, 32);
            this.imgLayer0.TabIndex = 7;
            this.imgLayer0.TabStop = false;
            // 
            // imgRight
            // 
            this.imgRight.BorderStyle = BorderStyle.FixedSingle;
            this.imgRight.Location = new Point(50, 570);
            this.imgRight.Name = "imgRight";
            this.imgRight.Size = new Size(32, 32);
            this.imgRight.TabIndex = 6;
            this.imgRight.TabStop = false;
            // 
            // imgLeft
            // 
            this.imgLeft.BorderStyle = BorderStyle.FixedSingle;
            this.imgLeft.Location = new Point(12, 570);
            this.imgLeft.Name = "imgLeft";
            this.imgLeft.Size = new Size(32, 32);
            this.imgLeft.TabIndex = 3;
            this.imgLeft.TabStop = false;
            // 
            // imgTileSelection
            // 
            this.imgTileSelection.BorderStyle = BorderStyle.FixedSingle;
            this.imgTileSelection.Location = new Point(12, 52);
            this.imgTileSelection.Name = "imgTileSelection";
            this.imgTileSelection.Size = new Size(224, 512);
            this.imgTileSelection.TabIndex = 1;
            this.imgTileSelection.TabStop = false;
            this.imgTileSelection.Paint += new PaintEventHandler(this.imgTileSelection_Paint);
            this.imgTileSelection.MouseDown += new MouseEventHandler(this.imgTileSelection_MouseDown);
            // 
            // usingTheDemoToolStripMenuItem
            // 
            this.usingTheDemoToolStripMenuItem.Name = "usingTheDemoToolStripMenuItem";
            this.usingTheDemoToolStripMenuItem.Size = new Size(192, 22);
            this.usingTheDemoToolStripMenuItem.Text = "Using the Demo";
            this.usingTheDemoToolStripMenuItem.Click += new EventHandler(this.usingTheDemoToolStripMenuItem_Click);
            // 
            // Editor
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(710, 629);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.imgLayer1);
            this.Controls.Add(this.lblLayer0);
            this.Controls.Add(this.lblLayer1);
            this.Controls.Add(this.imgLayer0);
            this.Controls.Add(this.imgRight);
            this.Controls.Add(this.lblRight);
            this.Controls.Add(this.lblLeft);
            this.Controls.Add(this.imgLeft);
            this.Controls.Add(this.TileEditor);
            this.Controls.Add(this.imgTileSelection);
            this.Controls.Add(this.MenuStrip);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MainMenuStrip = this.MenuStrip;
            this.Name = "Editor";
            this.Text = "Testing Editor";
            this.KeyDown += new KeyEventHandler(this.Editor_KeyDown);
            this.KeyUp += new KeyEventHandler(this.Editor_KeyUp);
            this.MenuStrip.ResumeLayout(false);
            this.MenuStrip.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            ((ISupportInitialize)(this.imgLayer1)).EndInit();
            ((ISupportInitialize)(this.imgLayer0)).EndInit();
            ((ISupportInitialize)(this.imgRight)).EndInit();
            ((ISupportInitialize)(this.imgLeft)).EndInit();
            ((ISupportInitialize)(this.imgTileSelection)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
