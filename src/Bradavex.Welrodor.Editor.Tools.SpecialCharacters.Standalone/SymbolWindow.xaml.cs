/*
 * Wraps a Composer control that builds one text element from symbols, using a composition font
 * shared with EditorWindow through CompositionProperties. Confirming pushes the element onto the
 * user's recent list and saves that list. The window then either closes with a true dialog result,
 * when opened through its own ShowDialog, or copies the text to the clipboard. Callers read the
 * result through ComposedText after the dialog returns.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace Bradavex.Welrodor.Editor.Tools.SpecialCharacters.Standalone
{
    /// <summary>
    /// Interaction logic for SymbolWindow.xaml
    /// </summary>
    public partial class SymbolWindow : Window
    {
        public SymbolWindow()
        {
            InitializeComponent();
        }

        #region CompositionFontFamily

        /// <summary>
        /// This shares the font property with EditorWindow, which copies its value here before
        /// showing the dialog.
        /// </summary>
        public static readonly DependencyProperty CompositionFontFamilyProperty =
            CompositionProperties.FontFamilyProperty.AddOwner(typeof(SymbolWindow));

        public System.Windows.Media.FontFamily CompositionFontFamily
        {
            get
            {
                return (System.Windows.Media.FontFamily)this.GetValue(CompositionProperties.FontFamilyProperty);
            }
            set
            {
                this.SetValue(CompositionProperties.FontFamilyProperty, value);
            }
        }

        #endregion

        private void OnTextElementConfirmed(object sender, EventArgs e)
        {
            // Without a Composer there is no element to record or return, so confirmation does
            // nothing.
            if (this.Composer == null)
            {
                return;
            }

            // On close update the user recent list and save it.
            this.Composer.PushUserRecentElement(this.ComposedElement);
            // The recent list is updated and saved before the dialog closes or the text is copied.
            this.Composer.SaveUserRecentList();

            if (this._showingAsDialog)
            {
                this.DialogResult = true;
            }
            else
            {// Copy the text to the clipboard.
                string text = this.ComposedText;

                // Decompose it, if required.
                if (Keyboard.Modifiers.HasFlag(ModifierKeys.Shift))
                {
                    // Shift undoes the form C composition of ComposedText for the clipboard copy.
                    text = text.Normalize(NormalizationForm.FormD);
                }
                Clipboard.SetText(text, TextDataFormat.UnicodeText);
            }
        }

        private bool _showingAsDialog;

        /// <summary>
        /// Setting the flag before base.ShowDialog makes confirm and close set DialogResult instead
        /// of copying or calling Close.
        /// </summary>
        public new bool? ShowDialog()
        {
            this._showingAsDialog = true;
            this.OK.Content = "_Vložit";
            return base.ShowDialog();
        }

        #region ComposedElement

        public TextElement ComposedElement
        {
            get
            {
                return this.Composer.TextElement;
            }
            set
            {
                this.Composer.TextElement = value;
            }
        }

        /// <summary>
        /// Returns the element's text in composed form C, so a base letter plus its combining marks
        /// becomes a precomposed character where Unicode defines one.
        /// </summary>
        public string ComposedText
        {
            get
            {
                return this.ComposedElement.Text.Normalize(NormalizationForm.FormC);
            }
        }

        #endregion

        private void OnCloseClick(object sender, RoutedEventArgs e)
        {
            if (this._showingAsDialog)
            {
                this.DialogResult = false;
            }
            else
            {
                Close();
            }
        }

    }
}
