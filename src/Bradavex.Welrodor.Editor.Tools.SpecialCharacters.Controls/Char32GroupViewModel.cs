using System;
using System.Windows;
using System.Xml.Linq;

namespace Bradavex.Welrodor.Editor.Tools.SpecialCharacters
{
	/// <summary>
	/// Represents a group of <see cref="Char32ViewModel"/> instances.
	/// </summary>
	internal class Char32GroupViewModel : DependencyObject
	{
		/// <summary>
		/// Identifies the <see cref="GroupName"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty GroupNameProperty =
			DependencyProperty.Register("GroupName", typeof(string), typeof(Char32GroupViewModel), new PropertyMetadata());

		/// <summary>
		/// Identifies the <see cref="Characters"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty CharactersProperty =
			DependencyProperty.Register("Characters", typeof(Char32ViewModelCollection), typeof(Char32GroupViewModel), new PropertyMetadata());


		/// <summary>
		/// Initializes a new instance of the <see cref="Char32GroupViewModel"/> class.
		/// </summary>
		public Char32GroupViewModel()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Char32GroupViewModel"/> class.
		/// </summary>
		/// <param name="xusergroup">
		/// The XML element for the user character group that contains the necessary information.
		/// </param>
		public Char32GroupViewModel(XElement xusergroup)
		{
			// The explicit string cast returns null when the "name" attribute is absent instead of
			// throwing.
			GroupName = (string)xusergroup.Attribute("name");
			// Characters are read from the same element, so the group's name and its tiles come
			// from one configuration entry.
			Characters = new Char32ViewModelCollection(xusergroup);
		}


		/// <summary>
		/// Gets or sets the name of the group.
		/// </summary>
		public string GroupName
		{
			get { return (string)GetValue(GroupNameProperty); }
			set { SetValue(GroupNameProperty, value); }
		}

		/// <summary>
		/// Gets or sets the list of the special characters to be presented.
		/// </summary>
		public Char32ViewModelCollection Characters
		{
			get { return (Char32ViewModelCollection)GetValue(CharactersProperty); }
			set { SetValue(CharactersProperty, value); }
		}
	}
}
