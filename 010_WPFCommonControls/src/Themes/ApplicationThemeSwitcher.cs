/*
 * A lazily created singleton that holds the loaded theme list and the selected theme, and merges
 * the selection into resource dictionaries. Load must run first, because selecting and filtering
 * both read AvailableThemes. Setting CurrentTheme falls back to the first available theme when
 * given null, switches the application's resources and then fires CurrentThemeChanged.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Windows;
using WPFCommonViewModel.ViewModel;

namespace WPFCommonControls.Themes
{
	public class ApplicationThemeSwitcher : ViewModelBase
	{
		private static ApplicationThemeSwitcher _instance;
		private ThemeDictionary _currentTheme;
		private ObservableCollection<ThemeDictionary> _availableThemes;
		public bool IsWPFEmbedded { get; set;} 

		private static readonly List<FrameworkElement> _frameworkElements = new List<FrameworkElement>();

		private ApplicationThemeSwitcher()
		{
			IsWPFEmbedded = false;
		}

		/// <summary>
		/// The constructor is private, so this getter is the only way to obtain the switcher.
		/// </summary>
		public static ApplicationThemeSwitcher Instance
		{
			get
			{
				if (_instance == null)
				{ 
					_instance = new ApplicationThemeSwitcher();
				}

				return _instance;
			}
		}

		/// <summary>
		/// Loads _availableThemes found in the <paramref name="uriThemeDictionaries"/> Uri
		/// </summary>
		/// <param name="uriThemeDictionaries">A Uri pointing to the ThemeDictionaries.xaml resource</param>
		public void Load ( Uri uriThemeDictionaries )
		{
			// The as-cast yields null when the resource is not a ThemeDictionaries.
			AvailableThemes = Application.LoadComponent(uriThemeDictionaries) as ThemeDictionaries;
		}

		/// <summary>
		/// Gets or sets the currently selected theme
		/// </summary>
		public ThemeDictionary CurrentTheme
		{
			get
			{
				return _currentTheme;
			}
			set
			{
				SetProperty(ref _currentTheme, value, nameof(CurrentTheme));
				// Runs on every set, even when the same theme is assigned again, so that theme is
				// merged again and the event fires again.
				OnCurrentThemeChanged(new EventArgs());
			}
		}

		/// <summary>
		/// Fires after the <see cref="CurrentTheme"/> has changed
		/// </summary>
		public event EventHandler CurrentThemeChanged;

		protected virtual void OnCurrentThemeChanged(EventArgs e)
		{
			// We only switch managed Themes, so if no theme has been selected assign the default one
			if (CurrentTheme == null)
			{
				// Assigning through the property re-enters this method with the fallback theme, so
				// the switch and the event run in that nested call and then once more here.
				ThemeDictionary fallbackTheme = AvailableThemes.FirstOrDefault();
				if (fallbackTheme != null)
				{
					CurrentTheme = fallbackTheme;
				}
			}

			// Add the new theme as the last dictionary in Resources
			// This will replace the values already present
			SwitchTheme(Application.Current.Resources);

			CurrentThemeChanged?.Invoke(this, e);
		}

		/// <summary>
		/// Switches the theme on the passed ResourceDictionary
		/// </summary>
		/// <param name="resourceDictionary"></param>
		public void SwitchTheme(ResourceDictionary resourceDictionary)
		{
			// Example: merged [Dark, Common] with CurrentTheme Light becomes [Light, Dark, Common]
			// after the insert. Removal keeps Light, the first theme match, and leaves [Light,
			// Common]; reselecting Light inserts a second copy that is then removed.
			if (CurrentTheme != null)
			{
				// Insert it as the first dictionary so that resources gets overridden by the CommonControl resources
				resourceDictionary.MergedDictionaries.Insert(0, CurrentTheme.ResourceDictionary);
			}
			RemoveAllDictionariesBut(resourceDictionary, CurrentTheme);
		}


		/// <summary>
		/// Gets or sets the currently available _availableThemes
		/// </summary>
		public ObservableCollection<ThemeDictionary> AvailableThemes
		{
			get
			{
				return _availableThemes;
			}
			set
			{
				SetProperty(ref _availableThemes, value, nameof(AvailableThemes));
			}
		}

		private void RemoveAllDictionariesBut(ResourceDictionary resources, ThemeDictionary dictionaryToKeep)
		{
			bool alreadyFoundDictionary = false;

			// Themes are matched by Source, not by instance. ToList takes a snapshot so removal
			// inside the loop is safe, and the scan follows merge order, so the first match is the
			// copy kept.
			foreach (ResourceDictionary dict in resources.MergedDictionaries
									.Where(x => AvailableThemes.Any(y => y.ResourceDictionary.Source == x.Source)).ToList())
			{
				// Remove all themes except the one we want to keep
				// But don't remove a theme if it is the first one and it matches the one we want to keep
				// Otherwise, we'll end up with no themes at all which doesn't work well for a theme switcher
				if (!alreadyFoundDictionary && dictionaryToKeep.ResourceDictionary.Source == dict.Source)
				{
					alreadyFoundDictionary = true;
				}
				else
					resources.MergedDictionaries.Remove(dict);
			}
		}
	}
}
