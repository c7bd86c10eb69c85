using System.Drawing.Drawing2D;

namespace Talranor
{
    /// <summary>
    /// 方向
    /// </summary>
    public enum Direction
    {
        /// <summary>
        /// 顺时针
        /// </summary>
        Clockwise = 0,

        /// <summary>
        /// 逆时针
        /// </summary>
        AntiClockwise = 1
    }

    /// <summary>
    /// 方向
    /// </summary>
    public enum Orientation
    {
        /// <summary>
        /// Circle is the default value; the rest follow as 1, 2 and 3 by position.
        /// </summary>
        Circle = 0,
        Arc,
        Rotate,
        Vertical,
    }
}
