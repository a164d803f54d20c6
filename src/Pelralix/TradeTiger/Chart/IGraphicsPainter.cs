using System.Drawing;
namespace Pelralix.TradeTiger.Chart {
    /// <summary>
    /// Implemented by chart elements that draw themselves onto a graphics surface.
    /// </summary>
    internal interface IGraphicsPainter {
        /// <summary>
        /// Each element draws onto the caller's Graphics; disposal stays with the caller.
        /// </summary>
        void Paint(Graphics graphics);
    }
}
