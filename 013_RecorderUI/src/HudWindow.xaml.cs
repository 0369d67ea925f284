using System;
using System.Windows;
using System.Windows.Input;
using WPFCommonControls.ViewModels;

namespace RecorderUI
{
	/// <summary>
	/// Interaction logic for HudWindow.xaml
	/// </summary>
	public partial class HudWindow : Window, IHudWindow
	{
		public static readonly DependencyProperty SelectionRectProperty = DependencyProperty.Register( "SelectionRect", typeof( RectangleViewModel ), typeof( HudWindow ), new PropertyMetadata( null ) );

		public static readonly DependencyProperty MiniHudDataContextProperty = DependencyProperty.Register( "MiniHudDataContext", typeof( object ), typeof( HudWindow ), new PropertyMetadata( null ) );

		public static readonly DependencyProperty IsMiniHudAvailableProperty = DependencyProperty.Register( "IsMiniHudAvailable", typeof( bool ), typeof( HudWindow ), new PropertyMetadata( false ) );

		public static readonly DependencyProperty IsMiniHudActiveProperty = DependencyProperty.Register( "IsMiniHudActive", typeof( bool ), typeof( HudWindow ), new PropertyMetadata( false ) );

		public static readonly DependencyProperty CustomPositionProperty = DependencyProperty.Register( "CustomPosition", typeof( Point? ), typeof( HudWindow ), new PropertyMetadata( null ) );

		public event EventHandler Minimized;

		public event EventHandler Unminimized;

		public HudWindow()
		{
			InitializeComponent();
		}

		public RectangleViewModel SelectionRect { get => (RectangleViewModel) GetValue( SelectionRectProperty ); set => SetValue( SelectionRectProperty, value ); }

		public object MiniHudDataContext { get => GetValue( MiniHudDataContextProperty ); set => SetValue( MiniHudDataContextProperty, value ); }

		public bool IsMiniHudAvailable { get => (bool) GetValue( IsMiniHudAvailableProperty ); set => SetValue( IsMiniHudAvailableProperty, value ); }

		public bool IsMiniHudActive => (bool) GetValue( IsMiniHudActiveProperty );

		public Point? CustomPosition { get => (Point?) GetValue( CustomPositionProperty ); set => SetValue( CustomPositionProperty, value ); }

		public ResourceDictionary CustomResources
		{
			get => CustomResourceHolder.Resources;
			set => CustomResourceHolder.Resources = value;
		}

		public string WindowTitle { get => Title; set => Title = value; }

		public bool IsMinimized
		{
			get => WindowState == WindowState.Minimized;
			set => WindowState = value ? WindowState.Minimized : WindowState.Normal;
		}

		public void Show( RectangleViewModel selectionRectViewModel, Window owner = null )
		{
			SelectionRect = selectionRectViewModel;
			Owner = owner;
			Show();
		}

		public Window GetWindow()
		{
			return this;
		}

		protected override void OnStateChanged( EventArgs e )
		{
			base.OnStateChanged( e );
			( IsMinimized ? Minimized : Unminimized )?.Invoke( this, EventArgs.Empty );
		}

		private void OnMouseLeftButtonDown( object sender, MouseButtonEventArgs e )
		{
			DragMove();
		}
	}
}
