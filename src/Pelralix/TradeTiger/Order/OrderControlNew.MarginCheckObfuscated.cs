/*
 * Decides whether an order may go ahead after a margin comparison, checks a given value against
 * several values of the current order, and finds named controls inside the data template that
 * matches that order. MarginCheck builds a new dialog in the shared field bb through
 * CreateMarginMsg, fills it, and turns its nullable result into the answer.
 * DiscloseValueVerification returns a pass flag paired with the element to point at when a check
 * fails, and it uses FindUIElementFromTemplate for bracket and OCO orders. The three template
 * finders share one matching loop over the control's data templates and the presenter da, and each
 * logs any exception and returns null or default.
 */
namespace Pelralix.TradeTiger.Order
{
	using global::A;
	using Pelralix.TradeTiger.Global;
	using Pelralix.TradeTiger.OrderServices;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Markup;

	public partial class OrderControlNew : UserControl, INotifyPropertyChanged, IComponentConnector
	{
		private bool MarginCheck()
		{
			bool flag;
			int num;
			try
			{
				if (KIEB.A(UCEB.A(this)) > 0)
				{
					// Example: amounts of 1000 and 400 leave 600, so the dialog path runs. Amounts
					// of 1000 and 1200 leave -200, so the code falls through to the true result
					// below.
					if (KIEB.A(UCEB.A(this)) - XDEB.A(UCEB.A(this)) > 0)
					{
						// This call must come first because the four text blocks filled below
						// belong to the bb it creates.
						this.CreateMarginMsg();
						// The text blocks receive, in order, the value in bc, the second amount,
						// the first amount and their difference. num is reassigned before each
						// formatting call because it is passed by ref.
						NHEB.A(this.bb.mg, CSEB.A(ref this.bc));
						TextBlock mf = this.bb.mf;
						num = XDEB.A(UCEB.A(this));
						NHEB.A(mf, WPDB.A(ref num));
						TextBlock c = this.bb.C;
						num = KIEB.A(UCEB.A(this));
						NHEB.A(c, WPDB.A(ref num));
						TextBlock d = this.bb.D;
						num = KIEB.A(UCEB.A(this)) - XDEB.A(UCEB.A(this));
						NHEB.A(d, WPDB.A(ref num));
						// The nullable result of CPEB on bb gives true only when the HPEB check on
						// it passes and EJEB then yields true. In every other case MarginCheck
						// returns false.
						Nullable<bool> nullable = CPEB.A(this.bb);
						flag = (!HPEB.A(ref nullable) ? false : EJEB.A(ref nullable));
						return flag;
					}
				}
				// Reached when the first amount is not positive or the shortfall expression is
				// not positive; the order goes ahead without a dialog.
				flag = true;
			}
			catch (Exception exception)
			{
				// Any exception is logged and gives false, the same answer as a dialog result that
				// does not come out true.
				MODB.A(GeneralEvents.Reference, "Error in MarginCheck : ", KWDB.A(PODB.A(exception), " Err Msg : ", OODB.A(exception)));
				flag = false;
			}
			return flag;
		}

		/// <summary>
		/// Errors are logged and swallowed. If FUEB throws, bb keeps whatever it held before, and
		/// MarginCheck goes on to fill that object, or fails into its own catch if bb is null.
		/// </summary>
		private void CreateMarginMsg()
		{
			try
			{
				this.bb = FUEB.A();
				EUEB.A(this.bb, "AdvOrder");
				CUEB.A(this.bb, DUEB.A());
			}
			catch (Exception exception)
			{
				MODB.A(GeneralEvents.Reference, "ERROR in CreateMarginMsg() start : ", KWDB.A(PODB.A(exception), " Err Msg : ", OODB.A(exception)));
			}
		}

		/// <summary>
		/// Item1 is the pass flag, and Item2 is the control the caller can point at on failure, or
		/// null when there is none. The checks run in a fixed order, and the first one that fires
		/// decides the result.
		/// </summary>
		private Tuple<bool, UIElement> DiscloseValueVerification(decimal decimalValue)
		{
			try
			{
				// This zero comparison comes first, so a value that meets it passes without any
				// other check.
				if (AEEB.A(decimalValue, decimal.Zero))
				{
					return Tuple.Create<bool, UIElement>(true, null);
				}
				if (OJEB.A(BTEB.A(FIEB.A(UCEB.A(this)), decimalValue), decimal.Zero))
				{
					return Tuple.Create<bool, UIElement>(false, this.cg);
				}
				if (OJEB.A(BTEB.A(NJEB.A(UCEB.A(this)), decimalValue), decimal.Zero))
				{
					return Tuple.Create<bool, UIElement>(false, this.ch);
				}
				AdvOrderType advOrderType = CZDB.A(UCEB.A(this));
				if (advOrderType == AdvOrderType.BracketTarget || advOrderType == AdvOrderType.BracketTargetTSL)
				{
					// A bracket type whose order object is not an IBracketOrder fails with no
					// element to point at.
					IBracketOrder bracketOrder = UCEB.A(this) as IBracketOrder;
					if (bracketOrder == null)
					{
						return Tuple.Create<bool, UIElement>(false, null);
					}
					decimal num = decimal.Zero;
					decimal num1 = decimal.Zero;
					Nullable<decimal> nullable = null;
					// The side decides which nullable fills num and which fills num1. For Buy, num
					// comes from SMEB and num1 from TMEB, and any other side swaps them. A
					// nullable that fails the UDEB check counts as zero.
					if (DZDB.A(UCEB.A(this)) != BuySellType.Buy)
					{
						nullable = TMEB.A(bracketOrder);
						decimal num11 = (!UDEB.A(ref nullable) ? decimal.Zero : FEEB.A(ref nullable));
						num = num11;
						nullable = SMEB.A(bracketOrder);
						decimal num12 = (!UDEB.A(ref nullable) ? decimal.Zero : FEEB.A(ref nullable));
						num1 = num12;
					}
					else
					{
						nullable = SMEB.A(bracketOrder);
						decimal num13 = (!UDEB.A(ref nullable) ? decimal.Zero : FEEB.A(ref nullable));
						num = num13;
						nullable = TMEB.A(bracketOrder);
						decimal num14 = (!UDEB.A(ref nullable) ? decimal.Zero : FEEB.A(ref nullable));
						num1 = num14;
					}
					if (OJEB.A(BTEB.A(num, decimalValue), decimal.Zero))
					{
						return Tuple.Create<bool, UIElement>(false, this.FindUIElementFromTemplate(this.da, "SquareOffDisErrLolTooLow"));
					}
					if (OJEB.A(BTEB.A(num1, decimalValue), decimal.Zero))
					{
						return Tuple.Create<bool, UIElement>(false, this.FindUIElementFromTemplate(this.da, "SquareOffDisErrTargetZero"));
					}
					if (OJEB.A(BTEB.A(LIEB.A(bracketOrder), decimalValue), decimal.Zero))
					{
						return Tuple.Create<bool, UIElement>(false, this.FindUIElementFromTemplate(this.da, "SL_OrderVal_LOL"));
					}
				}
				// BracketTargetTSL has already gone through the bracket checks above and now gets
				// one more check against the IBracketTSLOrder value. An order without that
				// interface skips this check and passes.
				if (advOrderType == AdvOrderType.BracketTargetTSL)
				{
					IBracketTSLOrder bracketTslOrder = UCEB.A(this) as IBracketTSLOrder;
					if (bracketTslOrder != null && OJEB.A(BTEB.A(WTEB.A(bracketTslOrder), decimalValue), decimal.Zero))
					{
						return Tuple.Create<bool, UIElement>(false, this.FindUIElementFromTemplate(this.da, HODB.A(18577)));
					}
				}
				else if (advOrderType == AdvOrderType.OCO)
				{
					// For OCO, only an order that implements ITSLOrder gets this extra check, and
					// any other OCO order passes.
					ITSLOrder tslOrder = UCEB.A(this) as ITSLOrder;
					if (tslOrder != null && OJEB.A(BTEB.A(YTEB.A(tslOrder), decimalValue), decimal.Zero))
					{
						return Tuple.Create<bool, UIElement>(false, this.FindUIElementFromTemplate(this.da, HODB.A(18764)));
					}
				}
				return Tuple.Create<bool, UIElement>(true, null);
			}
			catch (Exception exception1)
			{
				Exception exception = exception1;
				XGEB.A(GeneralEvents.Reference, "OrderControlNew.DiscloseValueVerification", exception);
				// Exceptions are logged and give a failing result with no element.
				return Tuple.Create<bool, UIElement>(false, null);
			}
		}

		/// <summary>
		/// Looks the name up through FindInnerUIElement, which reads the template through da. Any
		/// exception gives null.
		/// </summary>
		private UIElement FindUIElementFromTemplate(ContentPresenter contentPresenter, string name)
		{
			UIElement uIElement;
			try
			{
				uIElement = this.FindInnerUIElement(name);
			}
			catch (Exception exception1)
			{
				Exception exception = exception1;
				XGEB.A(GeneralEvents.Reference, "OrderControlNew.FindUIElementFromTemplate", exception);
				uIElement = null;
			}
			return uIElement;
		}

		private void SetAdvanceOrderComponent(OrderServices.IOrder order)
		{
			try
			{
				// The bracket or OCO button is used only when bq is nonzero and an order is given.
				// Otherwise cw gets the same two calls, with 60 in place of 68.
				if ((this.bq == 0 ? false : order != null))
				{
					Button button = this.cw;
					// Advanced types other than these three keep cw as the button.
					switch (CZDB.A(order))
					{
						case AdvOrderType.BracketTarget:
						case AdvOrderType.BracketTargetTSL:
							button = this.FindInnerButtonElement("ModifyComponents");
							break;
						case AdvOrderType.OCO:
							button = this.FindInnerButtonElement("OCOModifyComponents");
							break;
					}
					// When the template lookup finds no button, nothing is changed, not even cw.
					if (button == null)
					{
						return;
					}
					DDEB.A(button, "Visibility");
					FJEB.A(button, 68d);
					return;
				}
				DDEB.A(this.cw, "Visibility");
				FJEB.A(this.cw, 60d);
			}
			catch (Exception exception1)
			{
				Exception exception = exception1;
				MODB.A(GeneralEvents.Reference, "ERROR in SetAdvanceOrderComponent : ", KWDB.A(PODB.A(exception), " Err Msg : ", OODB.A(exception)));
			}
		}

		private UIElement FindInnerUIElement(string name)
		{
			IEnumerable<DataTemplate> dataTemplates;
			AdvOrderType advOrderType;
			try
			{
				// Only the two bracket types and OCO go on to the template search. Any other type
				// returns null at once.
				advOrderType = CZDB.A(UCEB.A(this));
				if (advOrderType != AdvOrderType.BracketTarget && advOrderType != AdvOrderType.OCO && advOrderType != AdvOrderType.BracketTargetTSL)
				{
					return null;
				}
				// These two calls run before the template list is read. FindInnerButtonElement and
				// FindInnerElement also call LUEB.B on da, which this method does not.
				MUEB.A(this.da);
				LUEB.A(this);
				dataTemplates = JUEB.A(KUEB.A(this)).OfType<DataTemplate>().Select<DataTemplate, DataTemplate>((DataTemplate dataTemplate) => dataTemplate);
				// Count and ElementAt run on every pass, so the sequence is walked again each
				// time. The first template whose HUEB value is non-null and matches the current
				// order's IUEB value under UODB and EPDB is chosen.
				for (int i = 0; i < dataTemplates.Count<DataTemplate>(); i++)
				{
					if (HUEB.A(dataTemplates.ElementAt<DataTemplate>(i)) == null)
					{
						continue;
					}
					if (EPDB.A(UODB.A(IUEB.A(UCEB.A(this))), UODB.A(HUEB.A(dataTemplates.ElementAt<DataTemplate>(i)))))
					{
						// The as cast gives null when the named object is not a UIElement.
						return GUEB.A(dataTemplates.ElementAt<DataTemplate>(i), name, this.da) as UIElement;
					}
				}
				return null;
			}
			catch (Exception exception1)
			{
				Exception exception = exception1;
				MODB.A(GeneralEvents.Reference, "Error in FindInnerUIElement : ", KWDB.A(PODB.A(exception), " Err Msg : ", OODB.A(exception)));
				return null;
			}
		}

		/// <summary>
		/// Unlike the other two finders, this one has no gate on the advanced type.
		/// SetAdvanceOrderComponent calls it only for bracket and OCO types.
		/// </summary>
		private Button FindInnerButtonElement(string name)
		{
			try
			{
				MUEB.A(this.da);
				LUEB.A(this);
				LUEB.B(this.da);
				IEnumerable<DataTemplate> dataTemplates = JUEB.A(KUEB.A(this)).OfType<DataTemplate>().Select<DataTemplate, DataTemplate>((DataTemplate dataTemplate) => dataTemplate);
				for (int i = 0; i < dataTemplates.Count<DataTemplate>(); i++)
				{
					if (HUEB.A(dataTemplates.ElementAt<DataTemplate>(i)) == null)
					{
						continue;
					}
					if (EPDB.A(UODB.A(IUEB.A(UCEB.A(this))), UODB.A(HUEB.A(dataTemplates.ElementAt<DataTemplate>(i)))))
					{
						// The as cast gives null for an object that is not a Button, and
						// SetAdvanceOrderComponent then leaves every button unchanged.
						return GUEB.A(dataTemplates.ElementAt<DataTemplate>(i), name, this.da) as Button;
					}
				}
				return null;
			}
			catch (Exception exception1)
			{
				Exception exception = exception1;
				MODB.A(GeneralEvents.Reference, "Error in FindInnerButtonElement : ", KWDB.A(PODB.A(exception), " Err Msg : ", OODB.A(exception)));
				return null;
			}
		}

		private T FindInnerElement<T>(string name)
		{
			IEnumerable<DataTemplate> dataTemplates;
			AdvOrderType advOrderType;
			int num;
			try
			{
				advOrderType = CZDB.A(UCEB.A(this));
				if (advOrderType != AdvOrderType.BracketTarget && advOrderType != AdvOrderType.OCO && advOrderType != AdvOrderType.BracketTargetTSL)
				{
					return default(T);
				}
				MUEB.A(this.da);
				LUEB.A(this);
				LUEB.B(this.da);
				dataTemplates = JUEB.A(KUEB.A(this)).OfType<DataTemplate>().Select<DataTemplate, DataTemplate>((DataTemplate dataTemplate) => dataTemplate);
				num = 0;
				while (num < dataTemplates.Count<DataTemplate>())
				{
					if (HUEB.A(dataTemplates.ElementAt<DataTemplate>(num)) != null && EPDB.A(UODB.A(IUEB.A(UCEB.A(this))), UODB.A(HUEB.A(dataTemplates.ElementAt<DataTemplate>(num)))))
					{
						// The direct cast to T throws when the found object has the wrong type.
						// The catch below logs that exception and returns default(T) instead.
						return (T)GUEB.A(dataTemplates.ElementAt<DataTemplate>(num), name, this.da);
					}
					num++;
				}
				return default(T);
			}
			catch (Exception exception1)
			{
				Exception exception = exception1;
				MODB.A(GeneralEvents.Reference, "Error in FindInnerElement : ", KWDB.A(PODB.A(exception), " Err Msg : ", OODB.A(exception)));
				return default(T);
			}
		}
	}
}
