using System;

namespace Bradavex.Welrodor.Editor.Tools.SpecialCharacters
{
	/// <summary>
	/// Represents a text element that may contain several combining characters.
	/// </summary>
	public class TextElementViewModel : ViewModel<TextElement>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="TextElementViewModel"/> class.
		/// </summary>
		public TextElementViewModel()
			: this(new TextElement())
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TextElementViewModel"/> class.
		/// </summary>
		/// <param name="model">The model represented by the instance.</param>
		public TextElementViewModel(TextElement model)
			: base(model)
		{
			// Any change to the combining marks alters the composed string, so "Text" is raised to
			// let views redraw.
			model.CombiningCharacters.CollectionChanged +=
				(s, e) => OnPropertyChanged("Text");
		}


		/// <summary>
		/// Gets or sets the base character of the instance.
		/// </summary>
		public string BaseCharacter
		{
			get
			{
				// A zero codepoint marks an empty base, shown as null rather than a control
				// character.
				if (Model.BaseCharacter.Codepoint == '\0')
				{
					return null;
				}
				return Model.BaseCharacter.Text;
			}
			set
			{
				// Null or empty input clears the base back to zero, the value the getter maps to
				// null.
				if (String.IsNullOrEmpty(value))
				{
					Model.BaseCharacter = '\0';
				}
				else
				{
					// Only the first codepoint of the string is kept; a surrogate pair counts as
					// one codepoint, and extra characters are ignored.
					Model.BaseCharacter = (Char32)Char.ConvertToUtf32(value, 0);
				}
				// "Text" is raised as well because the composed string depends on the base
				// character.
				OnPropertyChanged("BaseCharacter", "Text");
			}
		}

		/// <summary>
		/// Gets the combining characters of the instance.
		/// </summary>
		public System.Collections.ObjectModel.ObservableCollection<Char32> CombiningCharacters
		{
			get { return Model.CombiningCharacters; }
		}

		/// <summary>
		/// Gets the string associated with the <see cref="Model"/> property.
		/// </summary>
		public string Text
		{
			get { return Model.Text; }
		}
	}
}
