/*
 * Contract for chart items that render themselves onto a supplied Graphics surface.
 */
using System.Drawing;

namespace Pelralix.TradeTiger.Chart
{
	internal interface IGraphicsDrawable
	{
		void Draw(Graphics graphics);
	}
}
