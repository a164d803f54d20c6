/*
 * Describes a brush in serializable form: its kind, start and end points, float offsets keyed by
 * string, and a list of color strings.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace Pelralix.TradeTiger.WpfChart
{
    [Serializable]
    public class cBrushes
    {
        public enum BrushType
        {
            Brush =0 , LinearGradientBrush =1, RadialBrush =2
        };
        public BrushType oBrushType { get; set; }
        public float startPoint{ get; set; }
        public float endPoint { get; set; }
        public Dictionary<string,float> DicOffsetColor { get; set; }
        public List<string> lstColor { get; set; }
         
        /// <summary>
        /// Both collections start empty, so callers can add entries without null checks.
        /// </summary>
        public cBrushes()
        {
            DicOffsetColor = new Dictionary<string, float>();
            lstColor = new List<string>();
        }  
    }
}
