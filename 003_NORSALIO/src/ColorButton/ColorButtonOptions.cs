/*
 * Defines the enums for the color button's alignment, orientation, shape and gradient direction.
 * Several names are aliases with the same value as an earlier member.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace NORSALIO.ColorButton
{
    public enum ButtonAlign { User, Left, Center, Right, Bottom = Center }
    public enum ButtonOrientation { Horizontal, Vertical }
    public enum ButtonShape { Rectangle, Ellipse, Standard = Rectangle, Rect = Rectangle, Ractangle = Rectangle }
    public enum Direction { Vertical, Horizontal, Down = Vertical, LeftToRight = Horizontal, Left2Right = Horizontal }
}
