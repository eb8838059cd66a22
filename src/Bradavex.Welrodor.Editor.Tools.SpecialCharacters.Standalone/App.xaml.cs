namespace Bradavex.Welrodor.Editor.Tools.SpecialCharacters.Standalone
{
	using System.Windows;

	/// <summary>
	/// Interaction logic for App.xaml
	/// </summary>
	public partial class App : Application
	{
		/// <summary>
		/// Typed shortcut to the running application; the cast assumes the process was started
		/// through App.
		/// </summary>
		public new static App Current
		{
			get
			{
				return (App)Application.Current;
			}
		}
	}
}
