/*
 * Event argument classes carry the text, row range, selection or object that a LantaBex event
 * reports; all their constructors and properties are internal.
 */
using System;

namespace LantaBex.Objects {
    public class SelectedTextChangedEventArgs : EventArgs {
        internal SelectedTextChangedEventArgs(string pNewText) {
            Text = pNewText;
        }

        internal string Text { get; set; }
    }

    class SelectionEventArgs : EventArgs {
        internal SelectionEventArgs(Selection pSelection) {
             // A new Selection is built from the four values, so later changes to the caller's
             // Selection do not reach the event.
             Selection = new Selection(pSelection.StartRow, pSelection.NumOfRows, pSelection.StartColumn, pSelection.NumOfColumns);
        }
        internal Selection Selection { get; set; }
    }

    public class EditCellValueEventArgs : SelectedTextChangedEventArgs {
        internal EditCellValueEventArgs(string pColName, int pFromRow, int pNumOfRows)
            : base(pColName) {
            FromRow = pFromRow;
            NumOfRows = pNumOfRows;
        }
        internal int FromRow { get; set; }
        internal int NumOfRows { get; set; }
    }

    public class ObjectEventArgs<T> : EventArgs {
        internal ObjectEventArgs(T pObject) {
            Object = pObject;
        }

        internal T Object { get; set; }
    }
}
