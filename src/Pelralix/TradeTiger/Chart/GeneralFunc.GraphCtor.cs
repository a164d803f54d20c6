namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// General chart helpers of the study forms.
    /// </summary>
    public static class GeneralFunc
    {
        /// <summary>
        /// The study type that a study check box or radio button of the modify-study form names: the control's
        /// name is the study's name.
        /// </summary>
        public static string getSoapStudyTypeByString(string name)
        {
            return name;
        }
    }
}
