/*
 * Drives a WPF control that composes a text element from a base character and chosen combining
 * marks. The TextElement dependency property holds the model, and each new value gets a fresh
 * TextElementViewModel as DataContext. That view model's change events keep the input box and the
 * mark checkboxes in step with the model. Typed, pasted and recent input is normalized to Form D
 * and replaces either the base character or the whole element. Checkbox toggles, Delete and
 * Alt+Shift+Up/Down edit the combining list directly, and _loading stops the checkbox sync from
 * feeding back into those edits.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Bradavex.Welrodor.Editor.Tools.SpecialCharacters
{
    /// <summary>
    /// Interaction logic for TextElementComposer.xaml
    /// </summary>
    public partial class TextElementComposer : UserControl
    {
        /// <summary>
        /// The default TextElement in the metadata is one instance shared by every composer until
        /// TextElement is assigned.
        /// </summary>
        public static readonly DependencyProperty TextElementProperty = DependencyProperty.Register("TextElement", typeof(TextElement), typeof(TextElementComposer), new PropertyMetadata(new TextElement(), OnTextElementChanged));
        /// <summary>
        /// True while OnCombiningCharactersChanged sets IsSelected, so OnChar32CheckedChanged
        /// ignores the check events this causes.
        /// </summary>
        private bool _loading;

        public event EventHandler TextElementConfirmed;

        public TextElement TextElement
        {
            get { return (TextElement)GetValue(TextElementProperty); }
            set { SetValue(TextElementProperty, value); }
        }

        protected TextElementViewModel ViewModel
        {
            get { return DataContext as TextElementViewModel; }
        }

        public System.Windows.Media.FontFamily CompositionFontFamily
        {
            get { return (System.Windows.Media.FontFamily)GetValue(CompositionProperties.FontFamilyProperty); }
            set { SetValue(CompositionProperties.FontFamilyProperty, value); }
        }

        private static void OnTextElementChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var composer = (TextElementComposer)d;
            composer.UpdateViewModel((TextElement)e.NewValue);
        }

        static TextElementComposer()
        {
            // Registers the composer as an owner of the shared font property so
            // CompositionFontFamily can get and set it on this control.
            CompositionProperties.FontFamilyProperty.AddOwner(typeof(TextElementComposer));
        }

        public TextElementComposer()
        {
            // Initial DataContext for the default element; no change handlers are attached until
            // UpdateViewModel runs for a newly assigned TextElement.
            DataContext = new TextElementViewModel(TextElement);
            InitializeComponent();
            Loaded += OnComposerLoaded;
        }

        private void OnComposerLoaded(object sender, RoutedEventArgs e)
        {
            // The mark repertoire and the recent list are set here, so SaveUserRecentList and
            // PushUserRecentElement do nothing before Loaded has run.
            CombiningContainer.ItemsSource = ControlConfiguration.TextElementComposerRepertoire;
            RecentElementsSelector.ItemsSource = new TextElementViewModelRecentCollection(UserSettings.Default.RecentTextElements, UserSettings.Default.RecentTextElementsCount);
            // Code point 0 is taken as unset; the replacement goes through the property setter and
            // so through UpdateViewModel.
            if (TextElement.BaseCharacter.Codepoint == 0)
                TextElement = new TextElement(UserSettings.Default.InitialTextElement);

            // Routes pastes through OnInputBoxPasting so they are normalized like typed text.
            DataObject.AddPastingHandler(InputBox, OnInputBoxPasting);
        }

        private void UpdateViewModel(TextElement newModel)
        {
            var oldModel = ViewModel;
            if (oldModel != null)
            {
                // Detaches from the previous view model so it stops updating the control once
                // replaced.
                oldModel.PropertyChanged -= OnViewModelPropertyChanged;
                oldModel.CombiningCharacters.CollectionChanged -= OnCombiningCharactersChanged;
            }

            var model = new TextElementViewModel(newModel);
            DataContext = model;
            model.PropertyChanged += OnViewModelPropertyChanged;
            model.CombiningCharacters.CollectionChanged += OnCombiningCharactersChanged;
            // Runs the sync once by hand so the input box and checkboxes show the new element at
            // once.
            OnViewModelPropertyChanged(null, null);
        }

        public void SaveUserRecentList()
        {
            var collection = RecentElementsSelector.ItemsSource as TextElementViewModelRecentCollection;
            if (collection != null)
            {
                UserSettings.Default.RecentTextElements = collection.ToStringCollection();
                UserSettings.Default.Save();
            }
        }

        public void PushUserRecentElement(TextElement composedElement)
        {
            var collection = RecentElementsSelector.ItemsSource as TextElementViewModelRecentCollection;
            if (collection != null)
            {
                collection.Add(composedElement);
            }
        }

        private void OnRecentElementSelected(object sender, RoutedEventArgs e)
        {
            var recent = RecentElementsSelector.SelectedItem as TextElementViewModel;
            if (recent != null)
            {
                // Form D splits precomposed letters, so é (U+00E9) becomes e plus U+0301 and shows
                // as a base with one checked mark.
                TextElement = new TextElement(recent.Model.Text.Normalize(System.Text.NormalizationForm.FormD));
            }
        }

        private void OnRecentElementDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var handler = TextElementConfirmed;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any view model change rewrites the input box from the base character and then
            // resyncs the checkboxes.
            InputBox.Text = TextElement.BaseCharacter.ToString();
            OnCombiningCharactersChanged(sender, null);
        }

        private void OnInputBoxProcessInput(string input)
        {
            if (input == null)
                return;

            var normalizedElement = new TextElement(input.Normalize(System.Text.NormalizationForm.FormD));
            // Input without marks, such as typing a, changes only the base and keeps the current
            // marks; input with marks, such as pasting é, replaces the whole element.
            if (normalizedElement.CombiningCharacters.Count < 1)
            {
                ViewModel.BaseCharacter = normalizedElement.BaseCharacter.ToString();
            }
            else
            {
                TextElement = normalizedElement;
            }
        }

        private void OnInputBoxInput(object sender, TextCompositionEventArgs e)
        {
            var text = e.Text;
            if (!string.IsNullOrEmpty(text))
            {
                // Marked handled so the box doesn't insert the text itself; its content is set
                // from the model instead.
                e.Handled = true;
                OnInputBoxProcessInput(text);
            }
        }

        private void OnInputBoxPasting(object sender, DataObjectPastingEventArgs e)
        {
            // Cancels the default paste so only the processed text reaches the model.
            e.CancelCommand();
            if (e.DataObject.GetDataPresent(typeof(string)))
            {
                var text = (string)e.DataObject.GetData(typeof(string));
                if (!string.IsNullOrEmpty(text))
                    OnInputBoxProcessInput(text);
            }
        }

        private void AlwaysCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void OnCombiningKeyDown(object sender, KeyEventArgs e)
        {
            // Delete removes the focused mark; holding both Alt and Shift with Up or Down reorders
            // the selected mark, which needs at least two marks.
            if (e.Key == Key.Delete)
            {
                OnCombiningDelete(sender, e);
            }
            else if (TextElement.CombiningCharacters.Count > 1 && e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt | ModifierKeys.Shift))
            {
                var index = Combining.SelectedIndex;
                // With Alt held, WPF reports the arrow in SystemKey rather than Key; moves stop at
                // the first and last positions.
                if (index > 0 && e.SystemKey == Key.Up)
                {
                    TextElement.CombiningCharacters.Move(index, index - 1);
                    e.Handled = true;
                }
                else if (index < TextElement.CombiningCharacters.Count - 1 && e.SystemKey == Key.Down)
                {
                    TextElement.CombiningCharacters.Move(index, index + 1);
                    e.Handled = true;
                }
            }
        }

        private void OnCombiningDelete(object sender, RoutedEventArgs e)
        {
            var originalSource = e.OriginalSource as ListBoxItem;
            if (originalSource != null)
            {
                var char32 = (Char32)originalSource.DataContext;
                // Removes the first mark equal to the item's Char32, so when there are duplicates
                // the earliest one goes.
                TextElement.CombiningCharacters.Remove(char32);
                e.Handled = true;
            }
        }

        private void OnCombiningCharactersChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            _loading = true;
            foreach (Char32GroupViewModel group in CombiningContainer.Items)
            {
                foreach (var item in group.Characters)
                {
                    // A mark shows as selected whenever it appears anywhere in the combining list.
                    item.IsSelected = TextElement.CombiningCharacters.Contains(item.Model);
                }
            }
            _loading = false;
        }

        private void OnChar32CheckedChanged(object sender, RoutedEventArgs e)
        {
            if (_loading)
                return;

            // Clears the recent selection, since the element no longer matches that entry.
            RecentElementsSelector.SelectedIndex = -1;

            var originalSource = e.OriginalSource as Char32View;
            if (originalSource != null)
            {
                var viewModel = originalSource.DataContext as Char32ViewModel;

                var model = viewModel.Model;
                if (originalSource.IsChecked.GetValueOrDefault() == true)
                {
                    // Checking appends the mark to the end of the list; unchecking removes its
                    // first occurrence.
                    TextElement.CombiningCharacters.Add(model);
                }
                else
                {
                    TextElement.CombiningCharacters.Remove(model);
                }
            }
        }
    }
}
