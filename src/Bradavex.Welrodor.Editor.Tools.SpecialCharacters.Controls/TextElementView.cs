using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Bradavex.Welrodor.Editor.Tools.SpecialCharacters
{
	/// <summary>
	/// Specifies how the <see cref="TextElementView"/> renders the content.
	/// </summary>
	public enum TextElementRenderMode
	{
		/// <summary>
		/// Renders the content as text.
		/// </summary>
		Text,

		/// <summary>
		/// Renders the content as geometry.
		/// </summary>
		Geometry
	}

	/// <summary>
	/// Represents a control that displays a text element that may contains multiple combining character.
	/// </summary>
	public class TextElementView : Control
	{
		/// <summary>
		/// Identifies the <see cref="RenderMode"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty RenderModeProperty =
			DependencyProperty.Register("RenderMode", typeof(TextElementRenderMode), typeof(TextElementView),
				new PropertyMetadata(TextElementRenderMode.Text));

		/// <summary>
		/// Identifies the <see cref="Drawing"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty DrawingProperty =
			DependencyProperty.Register("Drawing", typeof(Drawing), typeof(TextElementView),
				new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));


		/// <summary>
		/// Initializes the static members of the <see cref="TextElementView"/> class.
		/// </summary>
		static TextElementView()
		{
			// Points the default style lookup at this type so the theme template for
			// TextElementView is applied.
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(TextElementView), new FrameworkPropertyMetadata(typeof(TextElementView)));
			// Overriding DataContext metadata lets the control track view model swaps without a
			// binding.
			FrameworkElement.DataContextProperty.OverrideMetadata(typeof(TextElementView),
				new FrameworkPropertyMetadata(OnDataContextChanged));
		}


		/// <summary>
		/// Gets or sets the drawing to display.
		/// </summary>
		public Drawing Drawing
		{
			get { return (Drawing)GetValue(DrawingProperty); }
			set { SetValue(DrawingProperty, value); }
		}

		/// <summary>
		/// Gets or sets a value indicating how the instance renders its content.
		/// </summary>
		public TextElementRenderMode RenderMode
		{
			get { return (TextElementRenderMode)GetValue(RenderModeProperty); }
			set { SetValue(RenderModeProperty, value); }
		}


		private static void OnDataContextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var oldViewModel = e.OldValue as TextElementViewModel;
			var newViewModel = e.NewValue as TextElementViewModel;
			// An inherited DataContext that is not a TextElementViewModel becomes null, so
			// switching between two unrelated objects does nothing.
			if (oldViewModel != newViewModel)
			{
				((TextElementView)d).OnViewModelChange(oldViewModel, newViewModel);
			}
		}

		private void OnViewModelChange(TextElementViewModel oldViewModel, TextElementViewModel newViewModel)
		{
			if (oldViewModel != null)
			{
				// Detaching first keeps a replaced view model from redrawing this control and from
				// keeping it alive.
				oldViewModel.PropertyChanged -= OnViewModelPropertyChanged;
			}
			if (newViewModel != null)
			{
				newViewModel.PropertyChanged += OnViewModelPropertyChanged;
				// Drawn at once because no property change has come yet for the new view model; a
				// null view model leaves the old drawing in place.
				InvalidateDrawing(newViewModel);
			}
		}

		private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only "Text" triggers a redraw; a "BaseCharacter" change also raises "Text", so it is
			// still covered.
			if (e.PropertyName == "Text")
			{
				InvalidateDrawing((TextElementViewModel)sender);
			}
		}

		private void InvalidateDrawing(TextElementViewModel viewModel)
		{
			var textElementDrawing = new DrawingGroup();
			// The font family comes from CompositionProperties rather than the control's own
			// FontFamily, while style, weight and stretch come from the control.
			var typeface = new Typeface(
				CompositionProperties.GetFontFamily(this),
				FontStyle,
				FontWeight,
				FontStretch
			);
			using (var drawingContext = textElementDrawing.Open())
			{
				// Left-to-right is fixed and the text is drawn at the origin; later changes to
				// font size or foreground take effect only on the next Text change.
				drawingContext.DrawText(new FormattedText(viewModel.Text,
					CultureInfo.CurrentCulture,
					FlowDirection.LeftToRight,
					typeface,
					FontSize,
					Foreground),
					new Point());
			}
			// A new DrawingGroup is assigned each time, and AffectsRender on the property makes
			// the control re-render.
			Drawing = textElementDrawing;
		}
	}
}
