/*
 * Code-behind for a caption popup view. It builds its XAML-defined content and adds an AllowPrompt
 * dependency property, which defaults to true, so markup can bind or style it.
 */
using System.Windows;

namespace SnagitCommonDotNet.EffectVms
{
    /// <summary>
    /// Interaction logic for CaptionPopupContents.xaml
    /// </summary>
    public partial class CaptionPopupContents
    {
        #region DependencyProperties
        /// <summary>
        /// The default metadata of true means AllowPrompt reads true until a binding, style or
        /// setter assigns another value.
        /// </summary>
        public static readonly DependencyProperty AllowPromptProperty = DependencyProperty.Register("AllowPrompt", typeof (bool), typeof (CaptionPopupContents), new PropertyMetadata(true));
        #endregion
		
	    #region Constructors and Destructors
		
        public CaptionPopupContents()
        {
            InitializeComponent();
        }
		
		#endregion

        #region Properties
	    /// <summary>
        ///     Gets or sets a value indicating whether AllowPrompt.
        /// </summary>
        public bool AllowPrompt
        {
            get { return (bool)GetValue(AllowPromptProperty); }
            set { SetValue(AllowPromptProperty, value); }
        }

        #endregion

    }
}
