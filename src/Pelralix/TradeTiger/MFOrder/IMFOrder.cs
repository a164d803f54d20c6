/*
 * Declares a single-method contract that builds a string from MFOrderInfo.
 */
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.MFOrder
{
	public interface IMFOrder
	{
		string PopulateNormalOrder(MFOrderInfo orderInfo);
	}
}
