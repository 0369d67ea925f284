/*
 * Defines the view model side of plugin dialogs. The button type holds text, a primary flag and a
 * command. The abstract base raises RequestClose and RequestForeground when subclasses call
 * RequestCloseDialog or RequestForegroundChange, and the hosting window listens for them. The base
 * also supplies a title, button lists, layout defaults and a logo that is loaded on first use.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using WPFCommonViewModel.ViewModel;

namespace OutputCommon.UI
{
	internal sealed class PluginButtonViewModel
	{
		public string Text { get; }

		public bool IsPrimary { get; }

		public WPFCommonViewModel.Command.RelayCommand ButtonCommand { get; }

		public PluginButtonViewModel(string text, bool isPrimary, WPFCommonViewModel.Command.RelayCommand buttonCommand)
		{
			Text = text;
			IsPrimary = isPrimary;
			ButtonCommand = buttonCommand;
		}
	}

	internal abstract class PluginDialogViewModel : ViewModelBase, IRequestWindowOperation
	{
		private ImageSource _logoImageSource;

		public event Action<PluginDialogResult> RequestClose;

		public event Action RequestForeground;

		public string WindowTitle { get; set; }

		public List<PluginButtonViewModel> Buttons { get; } = new List<PluginButtonViewModel>();

		public List<PluginButtonViewModel> LeftButtons { get; } = new List<PluginButtonViewModel>();

		public ImageSource LogoImageSource
		{
			get
			{
				// The logo is built once from the subclass's resource string and then cached. A
				// null or empty resource returns null without caching, so the resource is asked
				// for again on every read.
				if (_logoImageSource == null)
				{
					string resource = GetLogoResource();

					if (string.IsNullOrEmpty(resource))
					{
						return null;
					}

					_logoImageSource = (ImageSource)new ImageSourceConverter().ConvertFrom(resource);
				}

				return _logoImageSource;
			}
		}

		public virtual Thickness ContentMargin { get; } = new Thickness(40, 0, 40, 0);

		public virtual int ContentWidth { get; } = 350;

		protected virtual string GetLogoResource() => null;

		protected virtual void RequestCloseDialog(PluginDialogResult dialogResult) => RequestClose?.Invoke(dialogResult);

		protected virtual void RequestForegroundChange() => RequestForeground?.Invoke();
	}
}
