/*
 * Logs through the shared general events channel, finds modules in ModuletList by insert position,
 * clears alerts on unselected results, parses slash-separated command text into keyword and
 * parameter sets, and tracks the edited span of the command box. Each method other than
 * LogExceptionNInfo catches its own exceptions and logs them through LogExceptionNInfo instead of
 * throwing.
 */
using System;
using System.Linq;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System.Windows;
using System.ComponentModel;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;


namespace Pelralix.TradeTiger.SmartSearch
{
	public partial class SmartSearchViewModel : INotifyPropertyChanged
	{
		/// <summary>
		/// Prefixes logData with TraceSource.Name and the current method name, then publishes it as
		/// an exception or info entry; any other LogType value is dropped.
		/// </summary>
		public void LogExceptionNInfo(object logData, LogType logType = LogType.Exception)
		{
			if (logType == LogType.Exception)
				GeneralEvents.Reference.PublishLogAnException(null, TraceSource.Name + Utility.GetCurrentMethodName() + Constants.CONS_Exception + Convert.ToString(logData));
			else if (logType == LogType.Informatiom)
				GeneralEvents.Reference.PublishLogInfo(null, TraceSource.Name + Utility.GetCurrentMethodName() + Constants.CONS_Info + Convert.ToString(logData));
		}

		#region Module Methods
		IModule FindTab(int currentIndex)
		{
			try
			{
                IModule module = null;

                if (ModuletList.Any(p => p.ModulePositionInsert.Equals(2)))
                {
                    // Pairs each module with its position-2 container and returns the first whose
                    // container's ModuleSequential equals currentIndex, or null when none match.
                    module = ModuletList.Where(p => p.ModulePositionInsert.Equals(2)).SelectMany(p => p.MyModules, (p, m) => new { p, m }).Where(p => p.p.ModuleSequential.Equals(currentIndex)).Select(p => p.m).FirstOrDefault();
                }
                return module;
			}
			catch (Exception ex)
			{
                LogExceptionNInfo(Constants.CONS_Method + Utility.GetCurrentMethodName() + Constants.CONS_Exception + Utility.ExceptionString(ex), LogType.Exception);
                return null;
			}
		}

		IModule FindTab()
		{
			try
			{
                IModule module = null;

                if (ModuletList.Any(p => p.ModulePositionInsert.Equals(2)))
                {
                    // Unlike the indexed overload, First throws when no in-use container has a
                    // module; the catch logs that and returns null, so callers get null either
                    // way.
                    module = ModuletList.Where(p => p.ModulePositionInsert.Equals(2)).SelectMany(p => p.MyModules, (p, m) => new { p, m }).Where(p => p.p.InUse.Equals(true)).Select(p => p.m).First();
                }
                return module;
			}
			catch (Exception ex)
			{
                LogExceptionNInfo(Constants.CONS_Method + Utility.GetCurrentMethodName() + Constants.CONS_Exception + Utility.ExceptionString(ex), LogType.Exception);
                return null;
			}
		}


		IModule FindRegion(int currentIndex)
		{
			try
			{
                IModule module = null;
                if (ModuletList.Any(p => p.ModulePositionInsert.Equals(0)))
                {
                    // Takes the last match rather than the first, so if two position-0 modules
                    // share currentIndex, the later one in list order wins.
                    module = ModuletList.Where(p => p.ModulePositionInsert.Equals(0)).SelectMany(p => p.MyModules, (p, m) => new { p, m }).Where(p => p.p.ModuleSequential.Equals(currentIndex)).Select(p => p.m).LastOrDefault();
                }
                return module;
			}
			catch (Exception ex)
			{
                LogExceptionNInfo(Constants.CONS_Method + Utility.GetCurrentMethodName() + Constants.CONS_Exception + Utility.ExceptionString(ex), LogType.Exception);
                return null;
			}
		}

		void LastTabUnselection(IModule module)
		{
			try
			{
                // Runs only when ModuletList holds a ResultModule; a null module then throws
                // inside the try and is only logged.
                if (ModuletList.OfType<ResultModule>().FirstOrDefault() != null)
                {
                    switch (module.ModuleCategory)
                    {
                        case SS_Modules.Live:
                        case SS_Modules.Time:
                            // In Live or Time modules, every result except the selected one has a
                            // positive IsAlertSet reset to 0. A result that is not an
                            // SS_ScripModel makes the cast throw, ending the loop with the
                            // remaining results untouched.
                            foreach (ISearchResult result in ((IModule)module).Results)
                            {
                                if (result != ((IModule)module).SelectedResult)
                                {
                                    if ((((SS_ScripModel)result).IsAlertSet > 0))
                                        ((SS_ScripModel)result).IsAlertSet = 0;
                                }
                            }
                            break;
                    }
                }
			}
			catch (Exception ex)
			{
                LogExceptionNInfo(Constants.CONS_Method + Utility.GetCurrentMethodName() + Constants.CONS_Exception + Utility.ExceptionString(ex), LogType.Exception);
			}
		}
		#endregion

		#region Command Parsing Methods
		/// <summary>
		/// Works only on non-empty Command text, resetting ModuleName and IsSavedCommand first. The
		/// Contains checks keep each keyword or parameter to a single entry even when segments
		/// repeat.
		/// </summary>
		void CommandParser(ref CommandDetails command)
		{
			try
			{
                if (command.Command.Length > 0)
                {
                    command.ModuleName = System.Convert.ToString(Constants.CONS_BlankSpace);
                    command.IsSavedCommand = false;

                    string[] cmds = Util.EditString(command.Command, new char[] { '>' }).Split('/');

                    for (int i = 0; i < cmds.Length; i++)
                    {
                        string command1 = GetConverted(Util.EditString(cmds[i]));

                        // The segment is upper-cased before comparison with the KeyWordType names,
                        // and the TryParse that follows ignores case.
                        if (Enum.GetNames(typeof(KeyWordType)).Contains(command1.ToUpper()))
                        {
                            command.IsParamCommand = false;
                            KeyWordType commandKey = KeyWordType.NONE;
                            if (Enum.TryParse<KeyWordType>(command1, true, out commandKey))
                            {
                                if (!command.KWHashTable.Contains(commandKey))
                                {
                                    command.KWHashTable.Add(commandKey);
                                }
                            }
                        }
                        else
                        {
                            // This flag is overwritten for every segment, so it reflects only the
                            // last one: a keyword segment followed by any other segment leaves it
                            // true.
                            command.IsParamCommand = true;
                            // This name check is case-sensitive, so a segment must match an
                            // SS_Params name exactly before it is added.
                            if (Enum.GetNames(typeof(SS_Params)).Contains(command1))
                            {
                                SS_Params ssparam = SS_Params.None;
                                if (Enum.TryParse<SS_Params>(command1, true, out ssparam))
                                {
                                    if (!command.ParamsHash.Contains(ssparam))
                                    {
                                        command.ParamsHash.Add(ssparam);
                                    }
                                }
                            }
                        }
                    }
                }
			}
			catch (Exception ex)
			{
				LogExceptionNInfo(Constants.CONS_Method + Utility.GetCurrentMethodName() + Constants.CONS_Exception + Utility.ExceptionString(ex), LogType.Exception);
			}
		}

		/// <summary>
		/// Turns the graph response constant into CHART, then replaces any value ending with the
		/// colon constant, rewritten or not, by the graph separator. For null text, EndsWith throws
		/// and null is returned.
		/// </summary>
		string GetConverted(string text)
		{
			string command = text;
			try
			{
				if (string.Equals(Mapping.WEBConstants.GraphResponse, command))
				{
					command = "CHART";
				}

				if (command.EndsWith(Constants.CONS_Colon))
				{
					command = Constants.CONS_GraphSeperator;
				}
			}
			catch (Exception ex)
			{
				LogExceptionNInfo(Constants.CONS_Method + Utility.GetCurrentMethodName() + Constants.CONS_Exception + Utility.ExceptionString(ex), LogType.Exception);
			}
			return command;
		}
		#endregion

		#region ShowHeaderonFocus
		string CommandText()
		{
			try
			{
                int index1 = EdittedCommand();
                int index2 = TotalCount();

                // Takes the text from the EdittedCommand index up to the TotalCount index; for
                // ABCDEF, 2 and 5 give CDE. An end before the start or past the text throws, and
                // the catch returns an empty string.
                return CommandBoxText.Substring(index1, index2 - index1);
			}
			catch (Exception ex)
			{
				LogExceptionNInfo(Constants.CONS_Method + Utility.GetCurrentMethodName() + Constants.CONS_Exception + Utility.ExceptionString(ex), LogType.Exception);
				return string.Empty;
			}
		}

		void SetCommandData()
		{
			try
			{
				if (!IsFocusOnCommandBoxOrGrid)
				{
                    // Trimmed length must exceed 1, so a box holding only " A " leaves the stored
                    // index and auto-select flag unchanged.
                    if (CommandBoxText.Trim().Length > 1)
                    {
                        int count = EdittedCommand();
                        CommandEdittedIndex = count;
                        IsCursorAutoSelect = true;
                    }
				}
				else if (CommandBoxText.Trim().Length <= 1)
				{
					// Reached only with focus on the box or grid and at most one non-blank
					// character; longer text with focus changes nothing.
					IsCursorAutoSelect = false;
				}
			}
			catch (Exception ex)
			{
				LogExceptionNInfo(Constants.CONS_Method + Utility.GetCurrentMethodName() + Constants.CONS_Exception + Utility.ExceptionString(ex), LogType.Exception);
			}
		}
		#endregion
	}
}
