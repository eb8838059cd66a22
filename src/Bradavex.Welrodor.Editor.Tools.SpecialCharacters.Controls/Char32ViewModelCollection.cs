using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Xml.Linq;

namespace Bradavex.Welrodor.Editor.Tools.SpecialCharacters
{
	/// <summary>
	/// Represents a collection of <see cref="Char32ViewModel"/> instances.
	/// </summary>
	[TypeConverter(typeof(Char32ViewModelCollectionConverter))]
	internal class Char32ViewModelCollection : IEnumerable<Char32ViewModel>
	{
		private Char32Collection _codepoints;

		private List<Char32ViewModel> _viewModels;

		/// <summary>
		/// Initializes a new instance of the <see cref="Char32ViewModelCollection"/> class.
		/// </summary>
		/// <param name="codepoints">The codepoints to represent by the instance.</param>
		public Char32ViewModelCollection(Char32Collection codepoints)
		{
			_codepoints = codepoints;
			// Preallocates to the codepoint count so the list holds one view model per codepoint
			// in the same order.
			_viewModels = new List<Char32ViewModel>(codepoints.Char32Count);
			foreach (Char32 codepoint in codepoints)
			{
				_viewModels.Add(new Char32ViewModel(codepoint));
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Char32ViewModelCollection"/> class.
		/// </summary>
		/// <param name="xusergroup">The XML element for the user character group that contains the required information.</param>
		public Char32ViewModelCollection(XElement xusergroup)
		{
			_codepoints = new Char32Collection();
			_viewModels = new List<Char32ViewModel>();

			XAttribute xcodepoint;
			int codepoint;
			foreach (var xchar in xusergroup.Elements(ControlConfiguration.Ucd + "char"))
			{
				if (xchar != null)
				{
					xcodepoint = xchar.Attribute("cp");
					// The "cp" value is parsed as bare hexadecimal with no "0x" prefix; entries
					// without it or that fail to parse are skipped silently, so a bad entry drops
					// one tile rather than the whole group.
					if (xcodepoint != null && Int32.TryParse(xcodepoint.Value, NumberStyles.AllowHexSpecifier, null, out codepoint))
					{
						// Codepoints and view models are added together so both lists keep the
						// same length and order.
						_codepoints.Add((Char32)codepoint);
						_viewModels.Add(new Char32ViewModel((Char32)codepoint));
					}
				}
			}
		}


		/// <summary>
		/// Returns an enumerator that iterates through the collection.
		/// </summary>
		/// <returns>
		/// A <see cref="IEnumerator{Char32ViewModel}"/> that can be used to iterate through the collection.
		/// </returns>
		public IEnumerator<Char32ViewModel> GetEnumerator()
		{
			// Yields from the view model list, not the codepoints, so callers always get the same
			// instances that tiles bind to.
			foreach (var viewModel in _viewModels)
			{
				yield return viewModel;
			}
		}

		/// <summary>
		/// Returns an enumerator that iterates through a collection.
		/// </summary>
		/// <returns>An <see cref="IEnumerator"/> object that can be used to iterate through the collection.</returns>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
