using System;
using System.Windows;
using System.Windows.Media;

namespace WPFCommonControls
{
	/// <summary>
	/// Represents a UI for graphically adjusting the saturation and brightness
	/// of a particular hue.
	/// </summary>
	public class SaturationBrightnessSlider : TwoDimensionalSlider
	{
		#region Dependency Properties

		public static readonly DependencyProperty HueProperty;
		public static readonly DependencyProperty SaturationProperty;
		public static readonly DependencyProperty BrightnessProperty;
		public static readonly DependencyProperty SaturationGradientProperty;
		public static readonly DependencyProperty BrightnessGradientProperty;

		static SaturationBrightnessSlider()
		{
			HueProperty =
				DependencyProperty.Register("Hue", typeof(int), typeof(SaturationBrightnessSlider),
					new PropertyMetadata(0, OnHueChanged, ConstrainToHueRange));
			SaturationProperty =
				DependencyProperty.Register("Saturation", typeof(int), typeof(SaturationBrightnessSlider),
					new PropertyMetadata(0, OnSaturationBrightnessChanged));
			BrightnessProperty =
				DependencyProperty.Register("Brightness", typeof(int), typeof(SaturationBrightnessSlider),
					new PropertyMetadata(255, OnSaturationBrightnessChanged));
			SaturationGradientProperty =
				DependencyProperty.Register("SaturationGradient", typeof(LinearGradientBrush), typeof(SaturationBrightnessSlider),
					new PropertyMetadata(new LinearGradientBrush(Colors.White, Colors.Red, 0)));
			BrightnessGradientProperty =
				DependencyProperty.Register("BrightnessGradient", typeof(LinearGradientBrush), typeof(SaturationBrightnessSlider),
					new PropertyMetadata(new LinearGradientBrush(Colors.Transparent, Colors.Black, 90)));

			DefaultStyleKeyProperty.OverrideMetadata(typeof(SaturationBrightnessSlider),
				new FrameworkPropertyMetadata(typeof(SaturationBrightnessSlider)));
		}
		#endregion


		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="SaturationBrightnessSlider"/> class.
		/// </summary>
		public SaturationBrightnessSlider()
		{
			XMinimum = YMinimum = 0;
			XMaximum = YMaximum = 255;
			InvertY = true;

			Loaded += SaturationBrightnessSlider_Loaded;
		}
		#endregion

		private void SaturationBrightnessSlider_Loaded(object sender, RoutedEventArgs e)
        {
			OnSaturationBrightnessChanged();

			UpdateTwoDimensionalSliderPointerPosition();
        }

		#region Dependency Property Accessors

		/// <summary>
		/// Gets or sets the hue displayed by this slider. Restricted to values between 0 and 359.
		/// </summary>
		public int Hue
		{
			get { return (int)GetValue(HueProperty); }
			set { SetValue(HueProperty, value); }
		}

		/// <summary>
		/// Gets or sets the saturation displayed by this slider. Restricted to values between 0 and 255.
		/// </summary>
		public int Saturation
		{
			get { return (int)GetValue(SaturationProperty); }
			set { SetValue(SaturationProperty, value); }
		}

		/// <summary>
		/// Gets or sets the brightness displayed by this slider. Restricted to values between 0 and 255.
		/// </summary>
		public int Brightness
		{
			get { return (int)GetValue(BrightnessProperty); }
			set { SetValue(BrightnessProperty, value); }
		}

		/// <summary>
		/// A gradient ranging from white to the pure representation of this slider's Hue.
		/// </summary>
		public LinearGradientBrush SaturationGradient
		{
			get { return (LinearGradientBrush)GetValue(SaturationGradientProperty); }
			set { SetValue(SaturationGradientProperty, value); }
		}

		/// <summary>
		/// A gradient ranging from transparent to black.
		/// </summary>
		public LinearGradientBrush BrightnessGradient
		{
			get { return (LinearGradientBrush)GetValue(BrightnessGradientProperty); }
			set { SetValue(BrightnessGradientProperty, value); }
		}
		#endregion


		#region Dependency Property Callbacks
		/// <summary>
		/// Updates the SaturationGradient when the hue changes.
		/// </summary>
		private static void OnHueChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			((SaturationBrightnessSlider)sender).OnHueChanged();
		}

		private void OnHueChanged()
		{
			System.Drawing.Color hueColor = new HSBColor((float)Hue, 255, 255).Color;
			Color newEndColor = Color.FromArgb(hueColor.A, hueColor.R, hueColor.G, hueColor.B);
			SaturationGradient = new LinearGradientBrush(Colors.White, newEndColor, 0);
		}

		/// <summary>
		/// Constrains the value set to the HueProperty dependency property.
		/// </summary>
		/// <param name="sender">The slider whose hue is set.</param>
		/// <param name="value">The value assigned to the HueProperty dependency property.</param>
		/// <returns>The constrained value.</returns>
		private static object ConstrainToHueRange(DependencyObject sender, object value)
		{
			return Math.Min(359, Math.Max(0, (int)value));
		}
		
		private static void OnSaturationBrightnessChanged (object sender, DependencyPropertyChangedEventArgs e)
		{
			((SaturationBrightnessSlider)sender).OnSaturationBrightnessChanged();
		}

		private void OnSaturationBrightnessChanged()
		{
			if (IsAdjustingXAndY)
				return;

			XValue = Saturation;
			YValue = Brightness;
		}
		#endregion


		#region Base Class Overrides
		protected override void OnXValueChanged(double oldXValue, double newXValue)
		{
			base.OnXValueChanged(oldXValue, newXValue);

			//Update the saturation and brightness when the position of the pointer changes
			Saturation = Convert.ToInt16(XValue);
			Brightness = Convert.ToInt16(YValue);
		}

		protected override void OnYValueChanged(double oldYValue, double newYValue)
		{
			base.OnYValueChanged(oldYValue, newYValue);

			//Update the saturation and brightness when the position of the pointer changes
			Saturation = Convert.ToInt16(XValue);
			Brightness = Convert.ToInt16(YValue);
		}
		#endregion
	}
}
