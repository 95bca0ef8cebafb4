/*
 * The width is worked out again on each layout from the strip's inner width, less the overflow
 * button and every other visible item.
 */
using System.Drawing;
using System.Windows.Forms;

namespace RenviRia.SharpWebBrowser
{
    /// <summary>
    /// A ToolStripTextBox that takes the width its ToolStrip leaves free; several share it evenly.
    /// </summary>
    public class ToolStripSpringTextBox : ToolStripTextBox
    {
        public override Size GetPreferredSize(Size constrainingSize)
        {
            // If the box is in the overflow, unowned or on a vertical strip, it keeps its default
            // size.
            if (IsOnOverflow || Owner == null || Owner.Orientation == Orientation.Vertical)
                return DefaultSize;

            int width = Owner.DisplayRectangle.Width;
            if (Owner.OverflowButton.Visible)
                width -= Owner.OverflowButton.Width + Owner.OverflowButton.Margin.Horizontal;

            int springs = 0;
            foreach (ToolStripItem item in Owner.Items)
            {
                if (item.IsOnOverflow)
                    continue;
                if (item is ToolStripSpringTextBox)
                {
                    springs++;
                    // Spring boxes, this one included, subtract only their margins, so their own
                    // current widths do not shrink the result.
                    width -= item.Margin.Horizontal;
                }
                else
                    width -= item.Width + item.Margin.Horizontal;
            }
            // With 600 pixels free and two spring boxes, each is sized to 300.
            if (springs > 1)
                width /= springs;
            // The box is never narrower than its default width, even when the strip has too little
            // room left.
            if (width < DefaultSize.Width)
                width = DefaultSize.Width;

            // The base height is kept and only the width is replaced.
            Size size = base.GetPreferredSize(constrainingSize);
            size.Width = width;
            return size;
        }
    }
}
