/*
 * A Border-derived control whose constructor only loads its XAML-defined content; no behaviour is
 * added in code. The attribute silences a code-analysis rule about calling overridable methods
 * from constructors.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using WPFCommonViewModel.Annotations;

namespace WPFCommonControls
{
    /// <summary>
    /// Interaction logic for WindowResizerControl.xaml
    /// </summary>
    public partial class WindowResizerControl : Border
    {
        /// <summary>
        /// Constructs the WindowResizerControl
        /// </summary>
        ///
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public WindowResizerControl()
        {
            InitializeComponent();
        }
    }
}
