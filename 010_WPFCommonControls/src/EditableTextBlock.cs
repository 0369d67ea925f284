/*
 * Control that shows Text in a template TextBlock and swaps it for a template TextBox while
 * IsEditing is true. A double-click sets IsEditing. The IsEditing change callback toggles the two
 * parts, saves the text for Escape to restore, and hooks a preview mouse-down handler on an
 * ancestor so that a click outside ends editing. The TextBox takes focus once it becomes visible
 * and selects all its text. OnApplyTemplate must run before IsEditing turns true, because the
 * callback uses both template parts directly.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WPFCommonControls.ExtensionMethods;

namespace WPFCommonControls
{
	/// <summary>
	/// The template must name its parts exactly like this, since OnApplyTemplate looks them up by
	/// these strings.
	/// </summary>
	[TemplatePart(Name = "PART_TextBox", Type = typeof (TextBox))]
	[TemplatePart(Name = "PART_TextBlock", Type = typeof (TextBlock))]
	public class EditableTextBlock : Control
	{
		public static readonly DependencyProperty TextProperty;
		public static readonly DependencyProperty IsEditingProperty;

		static EditableTextBlock()
		{
			TextProperty = DependencyProperty.Register( "Text", typeof ( string ), typeof ( EditableTextBlock ), new PropertyMetadata( "" ) );
			IsEditingProperty = DependencyProperty.Register( "IsEditing", typeof ( bool ), typeof ( EditableTextBlock ),
			                                                 new PropertyMetadata( false, OnIsEditingChanged ) );

			// Makes the style keyed on this type be used for the control's template.
			DefaultStyleKeyProperty.OverrideMetadata( typeof ( EditableTextBlock ), new FrameworkPropertyMetadata( typeof ( EditableTextBlock ) ) );
		}

		private FrameworkElement _topMostParent;
		/// <summary>
		/// Holds the text captured when editing starts, for Escape to write back. It is reset to
		/// empty when editing ends.
		/// </summary>
		private string _previousText = "";
		private TextBox EditableTextBlockTextBox { get; set; }
		private TextBlock EditableTextBlockTextBlock { get; set; }

		public EditableTextBlock()
		{
			MouseDoubleClick += EditableTextBlock_MouseDoubleClick;
			Loaded += ( s, e ) => { if ( IsEditing ) { CleanupMouseListener(); StartMouseListener(); } };
			Unloaded += ( s, e ) => CleanupMouseListener();
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// set textbox up for editing
			EditableTextBlockTextBox = GetTemplateChild( "PART_TextBox" ) as TextBox;
			if ( EditableTextBlockTextBox != null )
			{
				// Starts hidden, so the TextBlock shows until editing begins.
				EditableTextBlockTextBox.Visibility = Visibility.Collapsed;
				EditableTextBlockTextBox.GotFocus += EditableTextBlockTextBox_GotFocus;
				EditableTextBlockTextBox.KeyDown += EditableTextBlockTextBox_KeyDown;
				EditableTextBlockTextBox.IsVisibleChanged += EditableTextBlockTextBox_IsVisibleChanged;
			}
			EditableTextBlockTextBlock = GetTemplateChild( "PART_TextBlock" ) as TextBlock;
		}

		~EditableTextBlock()
		{
			MouseDoubleClick -= EditableTextBlock_MouseDoubleClick;
			if ( EditableTextBlockTextBox != null )
			{
				EditableTextBlockTextBox.GotFocus -= EditableTextBlockTextBox_GotFocus;
				EditableTextBlockTextBox.KeyDown -= EditableTextBlockTextBox_KeyDown;
				EditableTextBlockTextBox.IsVisibleChanged -= EditableTextBlockTextBox_IsVisibleChanged;
			}
			CleanupMouseListener();
		}

		private void EditableTextBlock_MouseDoubleClick( object sender, MouseButtonEventArgs e )
		{
			IsEditing = true;
		}

		private void EditableTextBlockTextBox_GotFocus( object sender, RoutedEventArgs e )
		{
			EditableTextBlockTextBox.SelectAll();
		}

		private void EditableTextBlockTextBox_KeyDown( object sender, KeyEventArgs e )
		{
			if ( e.Key == Key.Return )
			{
				// Return toggles IsEditing. While editing, this leaves edit mode without restoring
				// _previousText.
				IsEditing = !IsEditing;
			}
			else if ( e.Key == Key.Escape && IsEditing )
			{
				// The restore must come before IsEditing is set to false, because leaving edit
				// mode clears _previousText.
				Text = _previousText;
				IsEditing = false;
			}
		}

		private void EditableTextBlockTextBox_IsVisibleChanged( object sender, DependencyPropertyChangedEventArgs e )
		{
			// Set focus when texbox is drawn.
			if ( EditableTextBlockTextBox.Visibility == Visibility.Visible )
			{
				EditableTextBlockTextBox.Focus();
			}
		}

		public string Text
		{
			get { return (string) GetValue( TextProperty ); }
			set { SetValue( TextProperty, value ); }
		}

		public bool IsEditing
		{
			get { return (bool) GetValue( IsEditingProperty ); }
			set { SetValue( IsEditingProperty, value ); }
		}

		private static void OnIsEditingChanged( object sender, DependencyPropertyChangedEventArgs e )
		{
			( (EditableTextBlock) sender ).OnIsEditingChanged();
		}

		private void OnIsEditingChanged()
		{
			if ( IsEditing )
			{
				_previousText = Text;
				EditableTextBlockTextBlock.Visibility = Visibility.Collapsed;
				EditableTextBlockTextBox.Visibility = Visibility.Visible;
				StartMouseListener();
			}
			else
			{
				_previousText = "";
				EditableTextBlockTextBlock.Visibility = Visibility.Visible;
				EditableTextBlockTextBox.Visibility = Visibility.Collapsed;
				CleanupMouseListener();
			}
		}

		private void StartMouseListener()
		{
			// If no ancestor is found, no outside-click listener is attached. Editing can then end
			// only through Return or Escape.
			_topMostParent = this.FindLastVisualAncestor<FrameworkElement>();
			if ( _topMostParent == null ) return;

			// using handle events to also receive events that were handled
			_topMostParent.AddHandler( Mouse.PreviewMouseDownEvent, new MouseButtonEventHandler( TopMostParentPreviewMouseDown ), true );
		}

		private void CleanupMouseListener()
		{
			if ( _topMostParent == null ) return;

			// A new delegate over the same instance method matches the one that was added, because
			// delegates compare by target and method.
			_topMostParent.RemoveHandler( Mouse.PreviewMouseDownEvent, new MouseButtonEventHandler( TopMostParentPreviewMouseDown ) );
		}

		private void TopMostParentPreviewMouseDown( object sender, MouseButtonEventArgs e )
		{
			var relativePosition = this.GetRelativeMousePosition();
			var isMouseOver = _topMostParent.IsMouseClickWithin( relativePosition, this );
			// A click within this control keeps editing on. Any other click ends it through the
			// IsEditing callback.
			if ( !isMouseOver ) IsEditing = false;
		}
	}
}
