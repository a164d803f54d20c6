/*
 * A serializable settings record for one PF level line: whether it is shown, its percentage, and
 * its color, dash style and thickness, each exposed through a get/set property over a private
 * field.
 */
using System.Drawing.Drawing2D;
using System.Drawing;
using Pelralix.TradeTiger.Global;
using System;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// PFLevelData
    /// </summary>
    [Serializable]
    public class PFLevelData
    {
        /// <summary>
        /// Because the class is marked [Serializable], field-based serializers store these private
        /// fields by name, so renaming them can break saved data.
        /// </summary>
        bool isPFLevelVisible;
        float pFLevelPercentage;
        Color pFLevelColor;
        DashStyle pFLevlDashStyle;
        float pFLevlThickness;

        /// <summary>
        /// PFLevelData
        /// </summary>
        public PFLevelData()
        {
        }

        /// <summary>
        /// Values are copied as given, with no range checks on the percentage or thickness. The
        /// parameterless constructor instead leaves the level hidden, percentage and thickness 0,
        /// Color.Empty and DashStyle.Solid.
        /// </summary>
        public PFLevelData(bool isPFLevelVisible, float pFLevelPercentage, Color pFLevelColor, DashStyle PFLevlDashStyle, float PFLevlThickness)
        {
            try
            {
                this.isPFLevelVisible = isPFLevelVisible;
                this.pFLevelPercentage = pFLevelPercentage;
                this.pFLevelColor = pFLevelColor;
                this.pFLevlDashStyle = PFLevlDashStyle;
                this.pFLevlThickness = PFLevlThickness;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEventHandler(this, ex.ToString());
            }
        }
        /// <summary>
        /// IsPFLevelVisible
        /// </summary>
        public bool IsPFLevelVisible { get => isPFLevelVisible; set => isPFLevelVisible = value; }
        /// <summary>
        /// PFLevelPercentage
        /// </summary>
        public float PFLevelPercentage { get => pFLevelPercentage; set => pFLevelPercentage = value; }
        /// <summary>
        /// PFLevelColor
        /// </summary>
        public Color PFLevelColor { get => pFLevelColor; set => pFLevelColor = value; }
        /// <summary>
        /// PFLevlDashStyle
        /// </summary>
        public DashStyle PFLevlDashStyle { get => pFLevlDashStyle; set => pFLevlDashStyle = value; }
        /// <summary>
        /// PFLevlThickness
        /// </summary>
        public float PFLevlThickness { get => pFLevlThickness; set => pFLevlThickness = value; }
    }
}
