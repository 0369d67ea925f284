using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Interactivity;
using RecorderUI.Behaviors;

namespace RecorderUI
{
	/// <summary>
	/// Interaction logic for CameraPreviewWindow.xaml
	/// </summary>
	public partial class CameraPreviewWindow : Window, ICameraPreviewWindow
	{
		private readonly PipPositioningBehavior _positioning = new PipPositioningBehavior();
		private StreamPreviewHwndHost _previewHost;

		public event EventHandler PlacementChanged;

		public event EventHandler ResizeCompleted;

		public CameraPreviewWindow()
		{
			InitializeComponent();
			_positioning.ResizeCompleted += ( s, e ) => ResizeCompleted?.Invoke( this, e );
			DependencyPropertyDescriptor.FromProperty( PipPositioningBehavior.PlacementProperty, typeof( PipPositioningBehavior ) )
				.AddValueChanged( _positioning, ( s, e ) => PlacementChanged?.Invoke( this, EventArgs.Empty ) );
			Interaction.GetBehaviors( this ).Add( _positioning );
		}

		public double PipScale { get => _positioning.PipScale; set => _positioning.PipScale = value; }

		public PipPlacement Placement => _positioning.Placement;

		public Size AspectRatio { get => _positioning.AspectRatio; set => _positioning.AspectRatio = value; }

		public IntPtr Handle => _previewHost?.PreviewHwnd ?? IntPtr.Zero;

		public FrameworkElement MoveDragElement => MoveDragArea;

		public Window GetWindow()
		{
			return this;
		}

		public void InitializeHandle( Size size )
		{
			if( _previewHost != null )
			{
				return;
			}

			_previewHost = new StreamPreviewHwndHost( (int) size.Width, (int) size.Height );
			PreviewHolder.Content = _previewHost;
		}

		public void Update( Rect selection, PipPlacement placement )
		{
			_positioning.Selection = selection;
			_positioning.Placement = placement;
			_positioning.ApplyPlacement();
		}
	}
}
