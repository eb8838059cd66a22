using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Bradavex.Welrodor.Editor.Tools.SpecialCharacters
{
    /// <summary>
    /// Interaction logic for InsertSymbolCharSelector.xaml
    /// </summary>
    public partial class InsertSymbolCharSelector : UserControl
    {
        // Using a DependencyProperty as the backing store for SelectedGroup.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty GroupSelectorProperty =
            DependencyProperty.Register("GroupSelector", typeof(InsertSymbolGroupSelector), typeof(InsertSymbolCharSelector), new PropertyMetadata(null));

        // Using a DependencyProperty as the backing store for CompositionFontFamily.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty CompositionFontFamilyProperty =
            CompositionProperties.FontFamilyProperty.AddOwner(typeof(InsertSymbolCharSelector));

        public InsertSymbolGroupSelector GroupSelector
        {
            get { return (InsertSymbolGroupSelector)GetValue(GroupSelectorProperty); }
            set { SetValue(GroupSelectorProperty, value); }
        }

        /// <summary>
        /// Reads and writes the shared attached property, so a font set on an ancestor shows up
        /// here unless it is overridden. The ListBox font binds to this.
        /// </summary>
        public System.Windows.Media.FontFamily CompositionFontFamily
        {
            get { return (System.Windows.Media.FontFamily)GetValue(CompositionProperties.FontFamilyProperty); }
            set { SetValue(CompositionProperties.FontFamilyProperty, value); }
        }

        public InsertSymbolCharSelector()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Znak vybrané položky určený jejím atributem <c>cp</c>.
        /// Pokud se nepodaří hodnotu před vrácením vyřešit, je vrácen <c>NULL</c>.
        /// </summary>
        public string SelectedSymbol
        {
            // Returns null when nothing is selected or the item has no non-empty cp attribute. A
            // cp that is not plain hex, or is not a valid Unicode scalar value, throws instead.
            get
            {
                var element = SymbolSelector.SelectedItem as System.Xml.XmlElement;
                if (element != null)
                {
                    var codepointAttribute = element.GetAttribute("cp");
                    if (!string.IsNullOrEmpty(codepointAttribute))
                    {
                        var converter = (CodepointConverter)FindResource("CodepointConverter");
                        if (converter != null)
                        {
                            // Parses cp as hex, so "20AC" yields "€". Values above FFFF come back
                            // as a two-char surrogate pair.
                            return (string) converter.Convert(codepointAttribute, typeof (string), null, null);
                        }
                    }
                }

                return null;
            }
        }

        #region Events
        public event EventHandler SymbolConfirmed;

        /// <summary>
        /// Potvrzení výběru hodnoty klávesou Enter.
        /// </summary>
        private void OnSymbolPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Marked handled so the ListBox doesn't also act on Enter. Key.Return and Key.Enter
            // are the same key.
            if (e.Key == Key.Return)
            {
                OnSymbolConfirmed();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Raised per item container, so a double-click on empty list space confirms nothing.
        /// </summary>
        private void OnSymbolSelectorDoubleClick(object sender, MouseButtonEventArgs e)
        {
            OnSymbolConfirmed();
        }

        /// <summary>
        /// Carries no data; listeners read SelectedSymbol to learn the chosen character.
        /// </summary>
        protected void OnSymbolConfirmed()
        {
            // Copied to a local first, so a handler that unsubscribes between the check and the
            // call can't cause a null dereference.
            EventHandler confirmedEventHandler = SymbolConfirmed;
            if (confirmedEventHandler != null)
            {
                confirmedEventHandler(this, EventArgs.Empty);
            }
        }
        #endregion
    }
}
