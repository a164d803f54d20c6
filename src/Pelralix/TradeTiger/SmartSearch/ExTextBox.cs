/*
 * Extends the WPF TextBox with bindable properties that drive the caret, the selection and
 * keyboard focus. CurrentIndex follows CaretIndex in both directions, and a static flag stops the
 * caret write from echoing back. IsSelectAll and IsFocused act only on a change to true, calling
 * SelectAll or Focus. Setting them to false does nothing, so a repeat request needs a reset to
 * false first.
 */
using System.Windows.Controls;
using System.Windows.Automation;
using System.Windows;

namespace Pelralix.TradeTiger.SmartSearch
{
    public class ExTextBox : TextBox
    {
        /// <summary>
        /// Shared by every ExTextBox instance rather than kept per control, and true only while a
        /// SelectionChanged handler is writing CurrentIndex.
        /// </summary>
        private static bool _inUpdatingText = false;
        public ExTextBox()
        {
            this.SelectionChanged += new RoutedEventHandler(ExTextBox_SelectionChanged);
        }

        public static readonly DependencyProperty CurrentIndexProperty = DependencyProperty.Register("CurrentIndex", typeof(int), typeof(ExTextBox), new FrameworkPropertyMetadata(0, new PropertyChangedCallback(OnCurrentIndxChanged)));
        /// <summary>
        /// Copies the caret position into CurrentIndex. The flag makes OnCurrentIndxChanged skip
        /// writing CaretIndex back, since the caret already holds that value.
        /// </summary>
        void ExTextBox_SelectionChanged(object sender, RoutedEventArgs e)
        {
            _inUpdatingText = true;
            CurrentIndex = this.CaretIndex;
            _inUpdatingText = false;
        }

        public int CurrentIndex
        {
            get { return (int)GetValue(CurrentIndexProperty); }
            set { SetValue(CurrentIndexProperty, value); }
        }

        /// <summary>
        /// WPF calls this only when the value actually changes, so a binding pushing the current
        /// value again leaves the caret where it is.
        /// </summary>
        private static void OnCurrentIndxChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!_inUpdatingText)
            {
                var txt = d as TextBox;
                if (txt != null)
                    txt.CaretIndex = (int)(e.NewValue);
            }

        }

        public static readonly DependencyProperty IsSelectAllProperty =
          DependencyProperty.Register("IsSelectAll", typeof(bool), typeof(ExTextBox), new PropertyMetadata(default(bool), OnIsSelectAllPropertyChanged));

        public bool IsSelectAll
        {
            get { return (bool)GetValue(IsSelectAllProperty); }
            set { SetValue(IsSelectAllProperty, value); ; }
        }


        public static readonly DependencyProperty IsFocusedProperty =
        DependencyProperty.Register("IsFocused", typeof(bool),
        typeof(ExTextBox), new PropertyMetadata(false, OnIsFocusedPropertyChanged));

        /// <summary>
        /// Declared without new, so it hides the inherited read-only UIElement.IsFocused. It is a
        /// separate settable value that does not follow the control's real focus.
        /// </summary>
        public bool IsFocused
        {
            get { return (bool)GetValue(IsFocusedProperty); }
            set { SetValue(IsFocusedProperty, value); }
        }

        private static void OnIsFocusedPropertyChanged(DependencyObject d,
          DependencyPropertyChangedEventArgs e)
        {
            var txt = d as TextBox;
            if (txt != null)
            {
                if ((bool)e.NewValue)
                {
                    bool x = txt.Focus();
                }
            }
        }
        private static void OnIsSelectAllPropertyChanged(DependencyObject d,
          DependencyPropertyChangedEventArgs e)
        {
            var txt = d as TextBox;
            if (txt != null)
            {
                if ((bool)e.NewValue)
                {
                    txt.SelectAll();
                }
            }
        }
    }
}
