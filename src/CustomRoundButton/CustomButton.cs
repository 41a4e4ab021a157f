using System;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace CustomRoundButton
{
    /// <summary>
    /// Enum with corners of a rectangle. Use together with the Flag Attribute
    /// </summary>
    [Flags]
    public enum Corners
    {
        /// <summary>
        /// Each corner has its own bit, so flags combine with '|'; TopLeft | BottomRight is 0x9.
        /// </summary>
        None = 0x0,
        TopLeft = 0x1,
        TopRight = 0x2,
        BottomLeft = 0x4,
        BottomRight = 0x8,
        All = TopLeft | TopRight | BottomLeft | BottomRight,
    }

    /// <summary>
    /// Current button state
    /// </summary>
    public enum CustomButtonState
    {
        /// <summary>
        /// Starts at 1, so a zero-initialized field holds none of these named states.
        /// </summary>
        Normal = 1,
        Hot = 2,
        Pressed = 3,
        Disabled = 4,
        Focused = 5,
    }
}
