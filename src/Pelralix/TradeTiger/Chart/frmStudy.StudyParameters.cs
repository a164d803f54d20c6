/*
 * Composes a text for a chart study in a StringBuilder and returns it, choosing what goes in by
 * testing the study name against lists of integer keys through IsStudyName. When a study object is
 * passed, only the name or the result of MMH.A(study) is used. Otherwise the text is built from
 * the values of the form's own controls. AppendParameters gives most branches the same layout, and
 * a few branches lay out the pieces by hand.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using System.Text;
using System.Windows.Forms;

namespace Pelralix.TradeTiger.Chart
{
	public partial class frmStudy : Form
	{
		/// <summary>
		/// Branches are tested in order and the first match wins, so a key listed twice takes the
		/// earlier branch. For example, 38388 is in the study list but not in the first no-study
		/// list, so with no study it reaches the 4005 branch.
		/// </summary>
		private string BuildStudyParameters(string studyName, IStudy study = null)
		{
			StringBuilder builder = global::A.EPG.A();
			if (study != null)
			{
				// Names in this list go in unchanged; any other name is replaced by the result of
				// MMH.A(study).
				if (IsStudyName(studyName, 1781, 38170, 5154, 5399, 37074, 4114, 37214, 37256, 38177, 38388))
				{
					global::A.VOG.A(builder, studyName);
				}
				else
				{
					global::A.VOG.A(builder, global::A.MMH.A(study));
				}
				return global::A.SOG.A(builder);
			}

			string averageType = null;
			string averagePeriod = null;
			// Names in this list take no control values at all, only the name itself.
			if (IsStudyName(studyName, 38095, 38116, 38135, 4481, 1781, 38170, 5154, 5399, 37074, 37148, 4114, 37214, 37256, 38177, 5469, 2646, 34673, 36640, 2250, 36120, 3234, 3241, 3302, 3309, 3420, 3427, 3460, 3471, 33591))
			{
				global::A.VOG.A(builder, studyName);
			}
			else if (IsStudyName(studyName, 2011))
			{
				AppendParameters(builder, studyName, global::A.UNG.A(cmbAvgType), global::A.UNG.A(vo));
			}
			else if (IsStudyName(studyName, 2030))
			{
				AppendParameters(builder, studyName, global::A.UNG.A(cmbAvgType), global::A.UNG.A(xh));
			}
			else if (IsStudyName(studyName, 3558))
			{
				// Same outer layout as AppendParameters, but the single value is SOG.A applied to
				// key 3558's text, not a control value.
				global::A.VOG.A(global::A.VOG.A(global::A.VOG.A(global::A.VOG.A(builder, studyName), global::A.JJG.A(38409)), global::A.SOG.A(global::A.JJG.A(3558))), global::A.JJG.A(38412));
			}
			else if (IsStudyName(studyName, 36728, 2122))
			{
				// The value comes from the shared WinFormChartConstant.ExhaustCandleUpperBand
				// field, passed by ref.
				global::A.VOG.A(global::A.VOG.A(global::A.VOG.A(global::A.VOG.A(builder, studyName), global::A.JJG.A(38409)), global::A.DVG.A(ref WinFormChartConstant.ExhaustCandleUpperBand)), global::A.JJG.A(38412));
			}
			else if (IsStudyName(studyName, 3024))
			{
				global::A.VOG.A(global::A.VOG.A(global::A.VOG.A(global::A.VOG.A(global::A.VOG.A(builder, studyName), global::A.JJG.A(38409)), global::A.UNG.A(aas)), global::A.JJG.A(1115)), global::A.UNG.A(aar));
				if (global::A.QNG.A(global::A.UNG.A(cmbIndexList), global::A.JJG.A(38415)))
				{
					global::A.NMH.A(cmbIndexList, 0, 1);
				}
				global::A.VOG.A(global::A.VOG.A(builder, global::A.JJG.A(38494)), global::A.UNG.A(cmbIndexList));
			}
			else if (IsStudyName(studyName, 2825, 2945, 33670, 2984, 2991, 3340, 3347, 3380, 3387))
			{
				// averageType and averagePeriod are filled only in this branch.
				averageType = global::A.UNG.A(cmbAvgType);
				averagePeriod = global::A.UNG.A(txtAvgPeriod);
				AppendParameters(builder, studyName, averageType, averagePeriod);
			}
			else if (IsStudyName(studyName, 2832))
			{
				AppendParameters(builder, studyName, global::A.UNG.A(qg), global::A.UNG.A(qf), global::A.UNG.A(qh), global::A.UNG.A(qi));
			}
			else if (IsStudyName(studyName, 2841, 2852))
			{
				AppendParameters(builder, studyName, global::A.UNG.A(cmbAvgType), global::A.UNG.A(txtAvgPeriod), global::A.UNG.A(qt));
			}
			else if (IsStudyName(studyName, 2886, 2893, 3206, 3217))
			{
				AppendParameters(builder, studyName, global::A.UNG.A(cmbAvgType), global::A.UNG.A(txtAvgPeriod), global::A.UNG.A(qa), global::A.UNG.A(qb), global::A.UNG.A(qc), global::A.UNG.A(qd));
			}
			else if (IsStudyName(studyName, 2900, 30896, 2909, 38208))
			{
				AppendParameters(builder, studyName, global::A.UNG.A(cmbAvgType), global::A.UNG.A(txtAvgPeriod), global::A.UNG.A(qg), global::A.UNG.A(qf), global::A.UNG.A(qh), global::A.UNG.A(qi));
			}
			else if (IsStudyName(studyName, 2920, 36863))
			{
				AppendParameters(builder, studyName, global::A.UNG.A(cmbAvgType), global::A.UNG.A(txtAvgPeriod), global::A.UNG.A(qv));
			}
			else if (IsStudyName(studyName, 2927, 36870))
			{
				AppendParameters(builder, studyName, global::A.UNG.A(cmbAvgType), global::A.UNG.A(txtAvgPeriod), global::A.UNG.A(rc));
			}
			else if (IsStudyName(studyName, 2934, 38219))
			{
				AppendParameters(builder, studyName, global::A.UNG.A(cmbAvgType), global::A.UNG.A(txtAvgPeriod), global::A.UNG.A(qz));
			}
			else if (IsStudyName(studyName, 2970, 2977))
			{
				AppendParameters(builder, studyName, global::A.UNG.A(qx), global::A.UNG.A(txtAvgPeriod));
			}
			else if (IsStudyName(studyName, 2998, 3003))
			{
				AppendParameters(builder, studyName, global::A.UNG.A(txtAvgPeriod), global::A.UNG.A(qx));
			}
			else if (IsStudyName(studyName, 2952, 2961, 2433, 37760, 3029, 3192, 3199))
			{
				AppendParameters(builder, studyName, global::A.UNG.A(re), global::A.UNG.A(rf));
			}
			else if (IsStudyName(studyName, 3056, 3063, 33677))
			{
				AppendParameters(builder, studyName, global::A.UNG.A(re));
			}
			else if (IsStudyName(studyName, 3102, 3113, 38228, 3185))
			{
				AppendParameters(builder, studyName, global::A.UNG.A(txtAvgPeriod));
			}
			else if (IsStudyName(studyName, 3130, 3141, 37405))
			{
				AppendParameters(builder, studyName, global::A.UNG.A(sd));
			}
			else if (IsStudyName(studyName, 3172, 33700))
			{
				AppendParameters(builder, studyName, global::A.UNG.A(txtAvgPeriod), global::A.UNG.A(qf), global::A.UNG.A(qi));
			}
			else if (IsStudyName(studyName, 2066, 38245))
			{
				// The fixed text of key 38245 is written instead of studyName, so both matching
				// names give the same result. The 38288 branch below works the same way.
				global::A.VOG.A(builder, global::A.JJG.A(38245));
			}
			else if (IsStudyName(studyName, 2045, 38288))
			{
				global::A.VOG.A(builder, global::A.JJG.A(38288));
			}
			else if (IsStudyName(studyName, 3492, 38311, 38338, 3503))
			{
				AppendParameters(builder, studyName, global::A.UNG.A(pw));
			}
			else if (IsStudyName(studyName, 3537, 34395))
			{
				// Unlike the other branches, studyName is not written first, and key 4527's text
				// sits between the two values instead of key 1115's.
				global::A.VOG.A(global::A.VOG.A(global::A.VOG.A(global::A.VOG.A(builder, global::A.JJG.A(38409)), global::A.UNG.A(ru)), global::A.JJG.A(4527)), global::A.UNG.A(rv));
				global::A.VOG.A(builder, global::A.JJG.A(38412));
			}
			else if (IsStudyName(studyName, 38365))
			{
			}
			else if (IsStudyName(studyName, 3601))
			{
				AppendParameters(builder, studyName, global::A.UNG.A(pa), global::A.UNG.A(pb), global::A.UNG.A(pc), global::A.UNG.A(pd));
			}
			else if (IsStudyName(studyName, 4005, 38388, 4034, 38395, 4073, 38402))
			{
				global::A.VOG.A(global::A.VOG.A(global::A.VOG.A(global::A.VOG.A(global::A.VOG.A(builder, studyName), global::A.JJG.A(38409)), global::A.UNG.A(wi)), global::A.JJG.A(1115)), global::A.UNG.A(wj));
			}
			else
			{
				// For an unmatched or null name, no branch adds anything to the builder. IKG.A
				// receives GeneralEvents.Reference, the form and a value built from key 38503's
				// text and the name.
				global::A.IKG.A(GeneralEvents.Reference, this, global::A.JKG.A(global::A.JJG.A(38503), studyName));
			}
			return global::A.SOG.A(builder);
		}

		private static bool IsStudyName(string studyName, params int[] nameKeys)
		{
			// A null name fails every test, so BuildStudyParameters falls through to its final
			// else branch. An empty key list also gives false.
			if (studyName == null)
			{
				return false;
			}
			foreach (int nameKey in nameKeys)
			{
				if (global::A.QNG.A(studyName, global::A.JJG.A(nameKey)))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The layout is studyName, key 38409's text, then the values with key 1115's text before
		/// every value after the first, then key 38412's text. For values (a, b, c) this gives
		/// name, 38409-text, a, 1115-text, b, 1115-text, c, 38412-text. With no values, only the
		/// name and the two outer texts are written.
		/// </summary>
		private static void AppendParameters(StringBuilder builder, string studyName, params string[] values)
		{
			global::A.VOG.A(global::A.VOG.A(builder, studyName), global::A.JJG.A(38409));
			for (int i = 0; i < values.Length; i++)
			{
				if (i > 0)
				{
					global::A.VOG.A(builder, global::A.JJG.A(1115));
				}
				global::A.VOG.A(builder, values[i]);
			}
			global::A.VOG.A(builder, global::A.JJG.A(38412));
		}
	}
}
