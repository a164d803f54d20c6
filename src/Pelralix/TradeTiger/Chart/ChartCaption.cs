/*
 * Holds what is needed to draw one chart caption: its text, a separate label, the pen to draw it
 * with, and a visibility flag.
 */
namespace Pelralix.TradeTiger.Chart
{
    class ChartCaption
    {
        string strCaption;

        string strLabel;

        System.Drawing.Pen pnaCaption;

        bool bVisible;

        /// <summary>
        /// Arguments are stored as passed, with no checks for null. CaptionColor is a Pen
        /// reference, so the caption and the caller share one Pen instance.
        /// </summary>
        public ChartCaption(string Caption, System.Drawing.Pen CaptionColor, bool visible, string Label)
        {
            this.Caption = Caption;
            this.CaptionPen = CaptionColor;
            this.isVisible = visible;
            this.Label = Label;
        }
       
        public string Caption
        {
            get { return strCaption; }
            set { strCaption = value; }
        }
        public string Label
        {
            get { return strLabel; }
            set { strLabel = value; }
        }


        public System.Drawing.Pen CaptionPen
        {
            get { return pnaCaption; }
            set { pnaCaption = value; }
        }
        public bool isVisible
        {
            get { return bVisible; }
            set { bVisible = value; }
        }

    }
}
