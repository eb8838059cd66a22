using System.Windows;
using System.Windows.Controls;

namespace Bradavex.Welrodor.Editor.Tools.SpecialCharacters.Standalone
{
    /// <summary>
    /// Interaction logic for AboutWindow.xaml
    /// </summary>
    public partial class AboutWindow : Window
    {
        public AboutWindow()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Handler for the Zavřít button.
        /// </summary>
        private void OnCloseClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
