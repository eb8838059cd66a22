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
        /// Handler for the Zavřít button; it shares the name Close, and this.Close() binds to
        /// Window.Close() because the signatures differ.
        /// </summary>
        private void Close(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
