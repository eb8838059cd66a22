using System.Windows;
using System.Windows.Controls;

namespace Bradavex.Welrodor.Editor.Tools.SpecialCharacters
{
	/// <summary>
	/// Represents the view of the <see cref="Char32ViewModel"/> model that consists of a Unicode codepoint.
	/// </summary>
	public class Char32View : CheckBox
	{
		/// <summary>
		/// Identifies the <see cref="IsCheckedChanged"/> routed event.
		/// </summary>
		public static readonly RoutedEvent IsCheckedChangedEvent =
			EventManager.RegisterRoutedEvent("IsCheckedChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Char32View));

		/// <summary>
		/// Occurs when the check box becomes checked or unchecked.
		/// </summary>
        public event RoutedEventHandler IsCheckedChanged
        {
            // Handlers go through the routed event system, so a parent can listen once for every
            // tile.
            add { AddHandler(IsCheckedChangedEvent, value); }
            remove { RemoveHandler(IsCheckedChangedEvent, value); }
        }


		/// <summary>
		/// Called before the <see cref="ToggleButton.Checked"/> event occurs.
		/// </summary>
		/// <param name="e">Contains data about the routed event.</param>
        override protected void OnChecked(RoutedEventArgs e)
        {
            base.OnChecked(e);
            // Raised after the base call, so Checked handlers have already run when
            // IsCheckedChanged bubbles.
            RaiseIsCheckedChangedEvent();
        }

		/// <summary>
		/// Called before the <see cref="ToggleButton.Unchecked"/> event occurs.
		/// </summary>
		/// <param name="e">Contains data about the routed event.</param>
        override protected void OnUnchecked(RoutedEventArgs e)
        {
            base.OnUnchecked(e);
            // Unchecking raises the same event, so listeners read IsChecked to tell the two apart.
            RaiseIsCheckedChangedEvent();
        }

        private void RaiseIsCheckedChangedEvent()
        {
			// The tile is the source, so a handler higher in the tree can find which tile changed.
			var args = new RoutedEventArgs(IsCheckedChangedEvent, this);
            RaiseEvent(args);
        }
	}
}
