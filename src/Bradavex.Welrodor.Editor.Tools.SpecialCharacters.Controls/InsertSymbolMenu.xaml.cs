using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Xml;

namespace Bradavex.Welrodor.Editor.Tools.SpecialCharacters
{
    /// <summary>
    /// A toggle button that shows a context menu with characters that are not available on standard keyboards.
    /// </summary>
    /// <remarks>
    /// The context menu is open while the button is checked. Once a character is selected from the menu, it is
    /// raised as text input from this control.
    /// </remarks>
    public partial class InsertSymbolMenu : ToggleButton
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="InsertSymbolMenu"/> class.
        /// </summary>
        public InsertSymbolMenu()
        {
            InitializeComponent();
            // Opening through IsOpen rather than a right click sets no placement target, so it is
            // set here to anchor the menu to this button.
            ContextMenuService.SetPlacementTarget(ContextMenu, this);
            // Two-way, so checking the button opens the menu and closing the menu by any means
            // unchecks the button again.
            ContextMenu.SetBinding(ContextMenu.IsOpenProperty, new Binding("IsChecked") { Source = this, Mode = BindingMode.TwoWay });
        }

        #endregion

        #region Main methods

        /// <summary>
        /// Handles the MenuItem click events.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void OnMenuClick(object sender, RoutedEventArgs e)
        {
            // Menu items come from XML data; only items whose data element carries a non-empty
            // "cp" attribute insert anything, all others are ignored.
            MenuItem mi = sender as MenuItem;
            if (mi != null)
            {
                XmlElement xchar = mi.DataContext as XmlElement;
                if (xchar != null)
                {
                    string text = xchar.GetAttribute("cp");
                    if (!string.IsNullOrEmpty(text))
                    {
                        // FindResource throws when the key is missing, so the null test only
                        // covers a resource whose value is null.
                        CodepointConverter converter = (CodepointConverter)FindResource("CodepointConverter");
                        if (converter != null)
                        {
                            string value = (string)converter.Convert(text, typeof(string), null, null);
                            // The event has this button as its source, so TextInput routes from
                            // the button up through its ancestors; a handler has to sit on an
                            // ancestor to receive the character.
                            RaiseEvent(new TextCompositionEventArgs(InputManager.Current.PrimaryKeyboardDevice, new TextComposition(InputManager.Current, this, value)) { RoutedEvent = UIElement.TextInputEvent });
                        }
                    }
                }
            }
        }

        #endregion
    }
}
