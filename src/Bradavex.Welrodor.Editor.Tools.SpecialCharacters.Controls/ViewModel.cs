using System;
using System.Reflection;

namespace Bradavex.Welrodor.Editor.Tools.SpecialCharacters
{
	/// <summary>
	/// Provides the mechanism for creating a view model for specific type of models.
	/// </summary>
	public static class ViewModel
	{
		/// <summary>
		/// Creates a view model for the specified model.
		/// </summary>
		/// <param name="model">The model object to create a view model for.</param>
		/// <returns>The created view model.</returns>
		public static object CreateFor(object model)
		{
			if (model == null)
			{
				throw new ArgumentNullException("model");
			}

			var modelType = model.GetType();
			// The view model type comes from the runtime type, so a subclass needs its own
			// attribute; the attribute is not inherited.
			var viewModelType = GetViewModelTypeFor(modelType);
			return Create(viewModelType, modelType, model);
		}

		/// <summary>
		/// Creates a view model for the specified model.
		/// </summary>
		/// <typeparam name="T">The type of the object for which to create a view model.</typeparam>
		/// <param name="model">The model object to create a view model for.</param>
		/// <returns>The created view model.</returns>
		public static ViewModel<T> CreateFor<T>(T model)
		{
			var viewModelType = GetViewModelTypeFor<T>();
			var viewModel = Create(viewModelType, typeof(T), model);
			// Checked after construction, so a wrongly assigned view model type is still
			// instantiated before the exception is thrown.
			if (!typeof(ViewModel<T>).IsAssignableFrom(viewModelType))
			{
				throw new ArgumentException("The model does not have an expected view model assigned.", "model");
			}
			return (ViewModel<T>)viewModel;
		}


		private static object Create<T>(Type viewModelType, Type modelType, T model)
		{
			if (viewModelType == null)
			{
				throw new ArgumentException("The model does not have a view model assigned.", "model");
			}

			// Create the view model for the model
			var viewModelConstructor = viewModelType.GetConstructor(new[] { modelType });
			// The view model must have a public constructor taking exactly the model type; a
			// constructor taking a base type or interface is not found.
			if (viewModelConstructor == null)
			{
				throw new ArgumentException("Cannot create a view model for the model.", "model");
			}
			var viewModel = viewModelConstructor.Invoke(new object[] { model });
			return viewModel;
		}

		private static Type GetViewModelTypeFor<T>()
		{
			return GetViewModelTypeFor(typeof(T));
		}

		private static Type GetViewModelTypeFor(Type modelType)
		{
			// Determine the view model class by the ViewModelAttribute assigned to the model
			var attributes = modelType.GetCustomAttributes(typeof(ViewModelAttribute), false);
			// A missing attribute yields null, which Create turns into an ArgumentException.
			if (attributes.Length < 1)
			{
				return null;
			}

			// AllowMultiple is false, so at most one attribute can be present.
			var attribute = (ViewModelAttribute)attributes[0];
			return attribute.ViewModelType;
		}
	}

	/// <summary>
	/// Specifies the view model for a particular model type.
	/// </summary>
	[AttributeUsageAttribute(AttributeTargets.Class | AttributeTargets.Struct, Inherited = false, AllowMultiple = false)]
	public sealed class ViewModelAttribute : Attribute
	{
		private readonly Type _viewModelType;

		/// <summary>
		/// Gets the type of the assigned view model.
		/// </summary>
		public Type ViewModelType
		{
			get { return _viewModelType; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ViewModelAttribute"/> class.
		/// </summary>
		/// <param name="viewModelType">The type of the view model assigned to the model.</param>
		public ViewModelAttribute(Type viewModelType)
		{
			_viewModelType = viewModelType;
		}
	}
}
