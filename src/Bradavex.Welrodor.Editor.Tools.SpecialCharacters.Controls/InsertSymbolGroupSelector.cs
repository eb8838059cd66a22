/*
 * Publishes the group chosen in its inner selector as a read-only dependency property that other
 * controls, such as the character selector, can bind to. On load the first item is selected, and
 * each selection change copies the selected item into that property.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Bradavex.Welrodor.Editor.Tools.SpecialCharacters
{
    public partial class InsertSymbolGroupSelector : UserControl
    {
        #region binding source (zdroj dat pro daný view)
        /// <summary>
        /// Pokud je v tomto UI controlu vybrána skupina,
        /// vlastnost bude vracet vybranou položku. Jinak bude vracet NULL.
        /// </summary>
        private static readonly DependencyPropertyKey SelectedGroupPropertyKey =
            DependencyProperty.RegisterReadOnly("SelectedGroup", typeof(object), typeof(InsertSymbolGroupSelector), new PropertyMetadata());

        /// <summary>
        /// Public identifier for reading and binding; writing needs the private key, so only this
        /// control sets the value.
        /// </summary>
        public static readonly DependencyProperty SelectedGroupProperty = SelectedGroupPropertyKey.DependencyProperty;

        public object SelectedGroup
        {
            get { return GetValue(SelectedGroupProperty); }
            private set { SetValue(SelectedGroupPropertyKey, value); }
        }
        #endregion binding source (zdroj dat pro daný view)

        public InsertSymbolGroupSelector()
        {
            InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            var selector = (Selector)sender;

            if (selector.HasItems)
            {
                // Without items the selection stays empty and SelectedGroup keeps its null
                // default.
                selector.SelectedIndex = 0;
            }
        }

        private void OnSelectedGroupChanged(object sender, SelectionChangedEventArgs e)
        {
            SelectedGroup = ((Selector) sender).SelectedItem;
        }
    }
}
