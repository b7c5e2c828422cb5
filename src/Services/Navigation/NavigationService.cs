/*
 * Drives Xamarin.Forms navigation by view model type. The view model's type name is mapped to a
 * page type, and the page is created and given to its view model. The page then either becomes the
 * root of a new CustomNavigationView or is pushed onto the current one, and finally the view model
 * is initialized with the parameter. InitializeAsync picks the first screen from the stored
 * account code. Methods with a try block report errors to App Center Crashes and swallow them.
 */
using Mobility.Settings;
using System;
using System.Globalization;
using System.Reflection;
using System.Threading.Tasks;
using Mobility.Views;
using Mobility.ViewModels;
using Xamarin.Forms;
using Mobility.ViewModels.Base;

namespace Mobility.Services.Navigation
{
	public class NavigationService : INavigationService
	{
		private readonly ISettingsService _settingsService;
		public ViewModelBase PreviousPageViewModel
		{
			get
			{
				var navigationPage = Application.Current.MainPage as CustomNavigationView;
				// Requires MainPage to be a CustomNavigationView holding at least two pages; the
				// page under the top one supplies the view model, or null if its BindingContext is
				// not a ViewModelBase.
				return navigationPage.Navigation.NavigationStack[navigationPage.Navigation.NavigationStack.Count - 2].BindingContext as ViewModelBase;
			}
		}


		public NavigationService(ISettingsService settingsService)
		{
			_settingsService = settingsService;

		}

		/// <summary>
		/// Declared async void, so callers cannot await it; an empty account code opens login,
		/// otherwise the welcome screen receives the code as its parameter.
		/// </summary>
		public async void InitializeAsync()
		{
			try
			{
				if (string.IsNullOrEmpty(_settingsService.Accountcode))
				{
					await NavigateToAsync<LoginViewModel>();
				}
				else
				{
					await NavigateToAsync<WelcomeViewModel>(_settingsService.Accountcode);
				}
			}
			catch (Exception ex)
			{
				Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
			}
		}

		public async Task PopModalAsync()
		{
			try
			{
				await Application.Current.MainPage.Navigation.PopModalAsync();
			}
			catch (Exception ex)
			{
				Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
			}
		}

		public async Task PopAsync()
		{
			try
			{
				await Application.Current.MainPage.Navigation.PopAsync();
			}
			catch (Exception ex)
			{
				Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
			}
		}

		public async Task NavigateToAsync<TViewModel>(object parameter = null) where TViewModel : ViewModelBase
		{
			await InternalNavigateToAsync(typeof(TViewModel), parameter);
		}

		public async Task RemoveBackStackAsync(object parameter = null)
		{
			var navigationPage = Application.Current.MainPage as CustomNavigationView;
			// Pops to the root only when MainPage is a CustomNavigationView; otherwise nothing
			// happens.
			if (navigationPage != null)
				await navigationPage.PopToRootAsync();
		}

		public async Task RemoveLastFromBackStack()
		{
			var mainPage = Application.Current.MainPage;

			if (mainPage != null && mainPage.Navigation.NavigationStack.Count > 1)
			{

				// Removes the page under the top and then pops the top, so a stack A, B, C ends as
				// A.
				var prevPage = mainPage.Navigation.NavigationStack[mainPage.Navigation.NavigationStack.Count - 2];

				mainPage.Navigation.RemovePage(prevPage);
				await mainPage.Navigation.PopAsync();

			}
		}

		private async Task InternalNavigateToAsync(Type viewModelType, object parameter)
		{
			try
			{
				// CreatePage returns null when no page can be made; the next line then throws into
				// the catch below.
				Page page = CreatePage(viewModelType, parameter);
				(page.BindingContext as ViewModelBase).page = page;

				// Navigating to the page type already on top is ignored, and the new page is
				// dropped before its view model is initialized.
				if (Application.Current.MainPage != null && Application.Current.MainPage.Navigation.NavigationStack.Count > 0)
				{
					var prevPage = Application.Current.MainPage.Navigation.NavigationStack[Application.Current.MainPage.Navigation.NavigationStack.Count - 1];
					if (page.GetType() == prevPage.GetType())
					{
						return;
					}
				}

				// These three pages become the root of a fresh navigation page, clearing the back
				// stack; other pages are pushed, or become root when no navigation page exists.
				if (page is LoginView || page is WelcomeView || page is MainView)
				{
					Application.Current.MainPage = new CustomNavigationView(page);
				}
				else
				{
					var navigationPage = Application.Current.MainPage as CustomNavigationView;
					if (navigationPage != null)
					{
						await navigationPage.PushAsync(page, true);
					}
					else
					{
						Application.Current.MainPage = new CustomNavigationView(page);
						
					}
				}

				(page.BindingContext as ViewModelBase).InitializeAsync(parameter);
			}
			catch (Exception ex)
			{
				Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
				Console.WriteLine(ex.Message);
			}

		}

		private Type GetPageTypeForViewModel(Type viewModelType)
		{
			try
			{
				// Every "Model" is removed from the full name, so
				// Mobility.ViewModels.LoginViewModel becomes Mobility.Views.LoginView, looked up
				// in the view model's assembly; GetType returns null if absent.
				var viewName = viewModelType.FullName.Replace("Model", string.Empty);
				var viewAssemblyName = viewModelType.GetTypeInfo().Assembly.FullName;
				var viewAssemblyQualifiedName = string.Format(CultureInfo.InvariantCulture, "{0}, {1}", viewName, viewAssemblyName);
				return Type.GetType(viewAssemblyQualifiedName);
			}
			catch (Exception ex)
			{
				Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
				return null;
			}

		}

		private Page CreatePage(Type viewModelType, object parameter)
		{
			try
			{
				Type pageType = GetPageTypeForViewModel(viewModelType);
				if (pageType == null)
				{
					throw new Exception($"Cannot locate page type for {viewModelType}");
				}

				// The page type needs a public parameterless constructor, and a type that is not a
				// Page yields null.
				return Activator.CreateInstance(pageType) as Page;
			}
			catch (Exception ex)
			{
				Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
				return null;
			}

		}
	}
}
