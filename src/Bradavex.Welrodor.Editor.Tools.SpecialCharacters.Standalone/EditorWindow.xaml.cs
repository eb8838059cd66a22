/*
 * Hosts a text box where the user builds text from symbols, either picked in the inline
 * SymbolSelector or composed in a separate SymbolWindow that shares this window's composition
 * font. Each route goes through OnTextInserted, which places the text at the caret. The confirm
 * button behaves in two ways, chosen by the flag that ShowDialog sets. Shown as a dialog, it
 * returns true to the caller. Otherwise it copies the text to the clipboard. Closing stores the
 * current font size in the user settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Bradavex.Welrodor.Editor.Tools.SpecialCharacters.Standalone
{
	/// <summary>
	/// Interaction logic for EditorWindow.xaml
	/// </summary>
	public partial class EditorWindow : Window
	{
		public EditorWindow()
		{
			this.InitializeComponent();
			this.EditorBox.FontSize = UserSettings.Default.EditorFontSize;
			this.EditorBox.Focus();
		}

		#region CompositionFontFamily

		/// <summary>
		/// AddOwner shares the one CompositionProperties.FontFamilyProperty, so the accessors below
		/// use that field directly.
		/// </summary>
		public static readonly DependencyProperty CompositionFontFamilyProperty =
			CompositionProperties.FontFamilyProperty.AddOwner(typeof(EditorWindow));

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

		#region CompositionText

		public static readonly DependencyProperty CompositionTextProperty =
			DependencyProperty.Register(
				"CompositionText",
				typeof(string),
				typeof(EditorWindow));

		public string CompositionText
		{
			get
			{
				return (string)this.GetValue(CompositionTextProperty);
			}
			set
			{
				this.SetValue(CompositionTextProperty, value);
			}
		}

		#endregion

		private void OnComposeSymbolClick(object sender, RoutedEventArgs e)
		{
			var composer = new SymbolWindow();
			composer.CompositionFontFamily = this.CompositionFontFamily;
			bool? result = composer.ShowDialog();
			// ShowDialog returns a nullable bool, and only an explicit true inserts the composed
			// text, which SymbolWindow gives in composed form C.
			if (result != null && result.Value)
			{
				this.OnTextInserted(composer.ComposedText, true);
			}
		}

		private void OnSymbolConfirmed(object sender, EventArgs e)
		{
			this.OnTextInserted(this.SymbolSelector.SelectedSymbol, true);
		}

		/// <summary>
		/// Plain Space inserts the selected symbol but leaves focus on the selector, so several
		/// symbols can be added in a row. Shift+Space appends a space to the end of the text, not
		/// at the caret. Other modifier combinations pass through unhandled.
		/// </summary>
		private void OnSymbolPreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Space)
			{
				switch (Keyboard.Modifiers)
				{
					case ModifierKeys.None:
						this.OnTextInserted(this.SymbolSelector.SelectedSymbol, false);
						e.Handled = true;
						break;
					case ModifierKeys.Shift:
						this.EditorBox.AppendText(" ");
						e.Handled = true;
						break;
				}
			}
		}

		/// <summary>
		/// Assigning SelectedText replaces the selection and selects the inserted text; the next
		/// steps collapse that selection and move the caret past it. Example: caret at 5, text "ab"
		/// gives a selection of 5 to 7, then SelectionStart becomes 7. A null text inserts nothing.
		/// </summary>
		private void OnTextInserted(string text, bool focus)
		{
			if (text != null)
			{
				this.EditorBox.SelectedText = text;
				int selectionLength = this.EditorBox.SelectionLength;
				this.EditorBox.SelectionLength = 0;
				this.EditorBox.SelectionStart += selectionLength;

				if (focus)
				{
					this.EditorBox.Focus();
				}
			}
		}

		private void OnEditorConfirmed(object sender, RoutedEventArgs e)
		{
			if (_showingAsDialog)
			{
				this.DialogResult = true;
			}
			else
			{// Copy the text to the clipboard.
				string text = this.EditorText;

				// Decompose it, if required.
				if (Keyboard.Modifiers.HasFlag(ModifierKeys.Shift))
				{
					// Holding Shift copies the text in decomposed form D, with base letters and
					// combining marks kept separate.
					text = text.Normalize(NormalizationForm.FormD);
				}
				Clipboard.SetText(text, TextDataFormat.UnicodeText);
			}
		}

		#region EditorText

		public string EditorText
		{
			get
			{
				return this.EditorBox.Text;
			}
			set
			{
				this.EditorBox.Text = value;
			}
		}

		#endregion

		private bool _showingAsDialog;

		/// <summary>
		/// This hides Window.ShowDialog, so the flag and the relabelled OK button only take effect
		/// when the call is made through an EditorWindow reference.
		/// </summary>
		public new bool? ShowDialog()
		{
			this._showingAsDialog = true;
			this.OK.Content = "_Vložit";
			return base.ShowDialog();
		}


		private void OnCloseClick(object sender, RoutedEventArgs e)
		{
			// Any failure while saving the font size is swallowed, so the window still closes.
			try
			{
				UserSettings.Default.EditorFontSize = EditorBox.FontSize;
				UserSettings.Default.Save();
			}
			catch { }

			if (this._showingAsDialog)
			{
				this.DialogResult = false;
			}
			else
			{
				Close();
			}
		}

		private void OnAboutClick(object sender, RoutedEventArgs e)
		{
			var about = new AboutWindow();
			about.Owner = this;
			about.ShowDialog();
		}

		/// <summary>
		/// Ctrl+wheel steps the size selector by one item and clamps it to the list bounds. A zero
		/// delta returns without marking the event handled.
		/// </summary>
		private void OnEditorBoxMouseWheel(object sender, MouseWheelEventArgs e)
		{
			if ((Keyboard.Modifiers & ModifierKeys.Control) != 0)
			{
				int selectedIndex = this.EditorSizeSelector.SelectedIndex;
				if (e.Delta > 0)
				{
					// No item selected: start from the listed size nearest the current font size.
					if (selectedIndex < 0)
					{
						selectedIndex = this.FindNearestListedSize(true);
					}
					else
					{
						++selectedIndex;
					}
					selectedIndex = Math.Min(
						selectedIndex,
						this.EditorSizeSelector.Items.Count - 1);
				}
				else if (e.Delta < 0)
				{
					if (selectedIndex < 0)
					{
						selectedIndex = this.FindNearestListedSize(false);
					}
					else
					{
						--selectedIndex;
					}
					selectedIndex = Math.Max(selectedIndex, 0);
				}
				else
				{
					return;
				}

				this.EditorSizeSelector.SelectedIndex = selectedIndex;
				e.Handled = true;
			}
		}

		/// <summary>
		/// Binary search requires the selector items to be sorted ascending and comparable with the
		/// font size. On a miss, ~index is the position of the first larger item. Example: items
		/// 10, 12, 14 and font 13 give index 2, so larger returns 2 (size 14) and smaller returns 1
		/// (size 12). Results of -1 or Count are clamped by the caller.
		/// </summary>
		private int FindNearestListedSize(bool larger)
		{
			int index = System.Collections.ArrayList.Adapter(this.EditorSizeSelector.Items).BinarySearch(this.EditorBox.FontSize);
			if (index < 0)
			{
				index = ~index;
			}
			return larger ? index : index - 1;
		}
	}
}
