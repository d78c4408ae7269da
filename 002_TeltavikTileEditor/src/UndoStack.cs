/*
 * Keeps grouped undo and redo history for a TileEditor as two stacks of location and value pairs.
 * A caller records the old values of a change with AddChange, which also drops the redo history.
 * Undo and Redo each pop one group, first read the editor's current values at the same locations
 * into the opposite stack, and then write the popped values back through SetTile.
 */
using System;
using System.Collections.Generic;

namespace Teltavik.TileEditor
{
    public class UndoStack
    {
        private TileEditor mEditor;

        private Stack<UndoGroup> mUndoStack = new Stack<UndoGroup>();
        private Stack<RedoGroup> mRedoStack = new Stack<RedoGroup>();
        
        public UndoStack(TileEditor parent)
        {
            mEditor = parent;
        }

        /// <summary>
        /// The group must hold the values from before the change, because Undo writes them back
        /// unchanged.
        /// </summary>
        public void AddChange(UndoGroup item)
        {
            mUndoStack.Push(item);

            //Clear the redo stack since we are on a new branch
            ClearRedoStack();
        }

        public UndoGroup Undo()
        {
            if (mUndoStack.Count > 0)
            {
                UndoGroup undo_item = mUndoStack.Pop();

                //Create the redo object from the undo object
                RedoGroup redo_item = CreateRedo(undo_item);
                mRedoStack.Push(redo_item);

                undo_item.Apply(mEditor);

                return undo_item;
            }
            // When the stack is empty this returns null and changes nothing, which is the same
            // condition CanUndo tests.
            return null;
        }

        public RedoGroup Redo()
        {
            if (mRedoStack.Count > 0)
            {
                RedoGroup redo_item = mRedoStack.Pop();

                //Create the undo object from the redo object
                UndoGroup undo_item = CreateUndo(redo_item);
                mUndoStack.Push(undo_item);

                redo_item.Apply(mEditor);

                return redo_item;
            }
            return null;
        }

        private UndoGroup CreateUndo(RedoGroup redoitem)
        {
            UndoGroup undo = new UndoGroup();

            foreach (UndoTile item in redoitem)
            {
                // Only the locations come from the redo group; each value is whatever the editor
                // holds there now.
                undo.Add(new UndoTile(item.Location, mEditor[item.Location]));
            }

            return undo;
        }
        
        private RedoGroup CreateRedo(UndoGroup undoitem)
        {
            RedoGroup redo = new RedoGroup();

            foreach (UndoTile item in undoitem)
            {
                redo.Add(new UndoTile(item.Location, mEditor[item.Location]));
            }

            return redo;
        }

        public void ClearUndoStack()
        {
            mUndoStack.Clear();
        }

        public void ClearRedoStack()
        {
            mRedoStack.Clear();
        }

        public void ClearAll()
        {
            ClearUndoStack();
            ClearRedoStack();
        }

        public bool CanUndo
        {
            get
            {
                if (mUndoStack.Count > 0) return true;
                else return false;
            }
        }

        public bool CanRedo
        {
            get
            {
                if (mRedoStack.Count > 0) return true;
                else return false;
            }
        }

        public int UndoCount
        {
            get
            {
                return mUndoStack.Count;
            }
        }

        public int RedoCount
        {
            get
            {
                return mRedoStack.Count;
            }
        }

        public override string ToString()
        {
            return string.Format("Undos = {0} Redos = {1}",mUndoStack.Count,mRedoStack.Count);
        }
    }

    public class UndoGroup : List<UndoTile>
    {
        public void Apply(TileEditor editor)
        {
            foreach (UndoTile item in this)
            {
                // Writes in list order, so if a location appears twice the later entry wins;
                // LocationExists lets callers check for a location before adding it.
                editor.SetTile(item.Location, item.Value);
            }
        }

        public bool LocationExists(UndoTile tile)
        {
            return LocationExists(tile.Location);
        }

        public bool LocationExists(TilePoint tp)
        {
            foreach (UndoTile item in this)
            {
                if (item.Location == tp) return true;
            }
            return false;
        }

    }

    /// <summary>
    /// Adds no members, so a redo group behaves exactly like an undo group.
    /// </summary>
    public class RedoGroup : UndoGroup
    {
    }

    /// <summary>
    /// Pairs a tile location with a single int value, the unit stored in both stacks.
    /// </summary>
    public struct UndoTile
    {
        private TilePoint mLocation;
        private int mValue;

        public UndoTile(TilePoint tp, int value)
        {
            mLocation = tp;
            mValue = value;
        }

        public UndoTile(int x, int y, int z, int value)
        {
            mLocation = new TilePoint(x, y, z);
            mValue = value;
        }

        public TilePoint Location
        {
            get { return mLocation; }
            set { mLocation = value; }
        }

        public int Value
        {
            get { return mValue; }
            set { mValue = value; }
        }

        public override string ToString()
        {
            return string.Format("{0} Value = {1}",mLocation.ToString(),mValue);
        }
    }
}
