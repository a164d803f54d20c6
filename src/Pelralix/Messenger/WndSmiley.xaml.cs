/*
 * A picker window that, when a listed image is double-clicked, raises OnImageClick with the item's
 * text and the smiley symbol looked up from its file name, then closes.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Pelralix.Chat;

namespace Pelralix.Messenger
{
    /// <summary>
    /// Interaction logic for WndSmiley.xaml
    /// </summary>
    public partial class WndSmiley : Window
    {
        public delegate void OnImageDblClickHandler(string imagePath, string symbol);

        public event OnImageDblClickHandler OnImageClick;

        public WndSmiley()
        {
            InitializeComponent();
        }

        private void lstImages_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // With no selection, nothing is raised and the window stays open.
                if (lstImages.SelectedIndex == -1) return;

                var strSmileyUri = lstImages.SelectedItem.ToString().Substring(lstImages.SelectedItem.ToString().LastIndexOf('/') + 1);
                var symbol = CSmileys.GetSmileySymbol(strSmileyUri.Substring(0, strSmileyUri.LastIndexOf(".")));

                // With no subscribers the window still closes.
                OnImageClick?.Invoke(lstImages.SelectedItem.ToString(), symbol);
                this.Close();
            }
            catch (Exception)
            {
                //Ignore
            }
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
