/*
 * Adds an attached ToolTipEx property that wraps any value in a ToolTip, assigns it as the
 * element's ordinary ToolTip and tracks whether any tooltip is open. Opening and closing handlers
 * on each element share static state. Closing starts a 200 ms timer and opening stops it, so
 * IsToolTipOpen turns false only after 200 ms with no new tooltip. IsFadeOutEnabled decides
 * whether a closing tooltip is hidden at once.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace WPFCommonControls.Utilities
{
	public static class ToolTipServiceEx
	{
		public static readonly DependencyProperty ToolTipExProperty;

		/// <summary>
		/// Shared by all elements, so a tooltip opening anywhere cancels a reset started by
		/// another.
		/// </summary>
		private static readonly DispatcherTimer _toolTipClosedTimer = new DispatcherTimer();

		/// <summary>
		/// True by default; when false, a closing tooltip is set to Hidden immediately.
		/// </summary>
		public static bool IsFadeOutEnabled { get; set;}
		public static bool IsToolTipOpen { get; set;}

		static ToolTipServiceEx()
		{
			ToolTipExProperty = DependencyProperty.RegisterAttached(
				"ToolTipEx", typeof(object), typeof(ToolTipServiceEx), new UIPropertyMetadata(null, onToolTipExPropChanged, onToolTipExCoerceValue));

			IsFadeOutEnabled = true;
			IsToolTipOpen = false;

			_toolTipClosedTimer.Interval = new TimeSpan ( 0, 0, 0, 0, 200 );
			_toolTipClosedTimer.Tick += (sender, evt) =>
									{
										_toolTipClosedTimer.Stop();
										IsToolTipOpen = false;
									};
		}

		public static void SetToolTipEx(DependencyObject element, Object value)
		{
			element.SetValue(ToolTipServiceEx.ToolTipExProperty, value);
		}

		public static Object GetToolTipEx(DependencyObject element)
		{
			return element.GetValue(ToolTipServiceEx.ToolTipExProperty);
		}

		/// <summary>
		/// Other values, including null, become the content of a new ToolTip, so once set,
		/// GetToolTipEx returns a ToolTip.
		/// </summary>
		private static Object onToolTipExCoerceValue(DependencyObject d, Object baseValue)
		{
			if (baseValue is ToolTip)
			{
				return baseValue;
			}

			return new ToolTip { Content = baseValue };
		}

		private static void onToolTipExPropChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			if (e.NewValue == e.OldValue)
				return;

			FrameworkElement element = d as FrameworkElement;
			if (element != null)
			{
				// Detaching first keeps repeated sets from subscribing the same handlers twice.
				DetachHandlers(element);
				AttachHandlers(element);
				element.SetValue(FrameworkElement.ToolTipProperty, e.NewValue);
			}

		}

		private static void AttachHandlers(FrameworkElement element)
		{
			element.Unloaded += element_Unloaded;
			element.ToolTipOpening += element_ToolTipOpening;
			element.ToolTipClosing += element_ToolTipClosing;
		}

		private static void DetachHandlers(FrameworkElement element)
		{
			element.Unloaded -= element_Unloaded;
			element.ToolTipOpening -= element_ToolTipOpening;
			element.ToolTipClosing -= element_ToolTipClosing;
		}

		private static void element_Unloaded(Object sender, RoutedEventArgs e)
		{
			FrameworkElement element = sender as FrameworkElement;
			if (element != null)
			{
				DetachHandlers(element);
				element.Loaded -= element_Loaded;
				element.Loaded += element_Loaded;
			}
		}

		private static void element_Loaded(Object sender, RoutedEventArgs e)
		{
			FrameworkElement element = sender as FrameworkElement;
			if (element != null)
			{
				element.Loaded -= element_Loaded;
				DetachHandlers(element);
				AttachHandlers(element);
			}
		}

		private static void element_ToolTipOpening(Object sender, ToolTipEventArgs e)
		{
			_toolTipClosedTimer.Stop();

			FrameworkElement element = sender as FrameworkElement;
			if (element == null)
			{
				return;
			}

			ToolTip tip = element.ToolTip as ToolTip;
			if (tip == null)
			{
				return;
			}

			// Undoes a Hidden left by an earlier closing while fade-out was off.
			tip.Visibility = Visibility.Visible;
			IsToolTipOpen = true;
		}

		private static void element_ToolTipClosing(Object sender, ToolTipEventArgs e)
		{
			// The timer starts before any early return, so IsToolTipOpen resets in every case.
			_toolTipClosedTimer.Start();

			if (IsFadeOutEnabled)
			{
				return;
			}

			FrameworkElement element = sender as FrameworkElement;
			if (element == null)
			{
				return;
			}

			ToolTip tip = element.ToolTip as ToolTip;
			if (tip == null)
			{
				return;
			}

			tip.Visibility = Visibility.Hidden;

		}

	}
}
