/*
 * Defines what a tally map element must implement so a TallyMapScrollControl can attach it, move
 * its viewing window, handle selection and highlighting, and pass it mouse and drag-drop events.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SyreDex
{
    public interface ITallyMapComponent
    {
        void HighlightItem(int i);
        void SetParentControl(TallyMapScrollControl parentCtl);
        /// <summary>
        /// Both trailing arguments are optional, so callers may pass only the x and y offsets.
        /// </summary>
        Point MoveViewingWindow(int x, int y, bool limitToOverlay = false, TallyMapScrollControl.MoveResult result = null);
        void Unselect();
        void Unhighlight();
        void OnMouseClick(MouseEventArgs e);
        void OnMouseDown(MouseEventArgs e);
        void OnMouseDoubleClick(MouseEventArgs e);
        void OnDragOver(DragEventArgs drgevent);
        void OnDragLeave(System.EventArgs e);
        void OnDragEnter(DragEventArgs drgevent);
        void OnDragDrop(DragEventArgs drgevent);
    }
}
