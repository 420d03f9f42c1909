using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace NORSALIO.ColorButton
{
    /// <summary>
    /// Option types for the coloured button control. They are separate from the progress bar's own
    /// Direction type.
    /// </summary>
    public enum ButtonAlign { User, Left, Center, Right }
    public enum ButtonOrientation { Horizontal, Vertical }
    public enum ButtonShape { Rectangle, Ellipse }
    public enum Direction { Vertical, Horizontal }
}
