/*
 * Builds the concrete WPF window for a requested WindowType, returning a new instance on every
 * call behind the IWindow interface.
 */
using System;
using Identity.Product.UI.Interfaces;
using Identity.Product.UI.Windows;
using NeverTranslateNS;

namespace Identity.Product.UI
{
    public class WindowFactory : IWindowFactory
    {
        #region Overrides of IWindowFactory

        /// <summary>
        /// Virtual so a derived factory can map the types differently; any value other than the
        /// four listed falls through to the ArgumentException that names the "type" parameter.
        /// </summary>
        public virtual IWindow GetWindow(WindowType type)
        {
            switch (type)
            {
                case WindowType.Account:
                    return new AccountWindow();
                case WindowType.Identity:
                    return new IdentityWindow();
                case WindowType.Message:
                    return new BrandedMessageWindow();
                case WindowType.Selection:
                    return new ItemSelectionWindow();
            }
            throw new ArgumentException(NeverTranslateClass.NeverTranslate("Unknown WindowType"), "type");
        }
        #endregion
    }
}
