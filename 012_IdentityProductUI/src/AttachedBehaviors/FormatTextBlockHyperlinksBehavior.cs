namespace Identity.Product.UI.AttachedBehaviors
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Interactivity;
    using System.Windows.Media;

    using NeverTranslateNS;

    using Identity.Product.UI.Windows;

    /// <summary>
    /// Behavior attached to any TextBlock to automatically add hyperlinks
    /// </summary>
    internal class FormatTextBlockHyperlinksBehavior : Behavior<TextBlock>
    {
        /// <summary>
        /// DependencyProperty for which to format in XML as the TextBlock Text.  This Text should NOT
        /// contain any formatted XML entities.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
            "Text", typeof(string), typeof(FormatTextBlockHyperlinksBehavior), new PropertyMetadata(string.Empty, OnTextChanged));

        /// <summary>
        /// DependencyProperty for the ICommand to execute on hyperlink click
        /// </summary>
        public static readonly DependencyProperty ClickCommandProperty = DependencyProperty.Register(
            "ClickCommand", typeof(ICommand), typeof(FormatTextBlockHyperlinksBehavior), new PropertyMetadata(null, OnClickCommandChanged));

        /// <summary>
        /// DependencyProperty for the color to give to hyperlinks
        /// </summary>
        public static readonly DependencyProperty LinkColorProperty = DependencyProperty.Register(
            "LinkColor", typeof(Brush), typeof(FormatTextBlockHyperlinksBehavior), new PropertyMetadata(Brushes.Blue));

        /// <summary>
        /// DependencyProperty for the color to give to hyperlinks
        /// </summary>
        public static readonly DependencyProperty LinkColorOverrideProperty = DependencyProperty.Register(
            "LinkColorOverride", typeof(Brush), typeof(FormatTextBlockHyperlinksBehavior), new PropertyMetadata(null, OnLinkColorOverrideChanged));

        /// <summary>
        /// DependencyProperty for whether hyperlinks with this property
        /// will always have an underline, or will have an underline only on hover
        /// </summary>
        public static readonly DependencyProperty IsUnderlinedProperty = DependencyProperty.RegisterAttached(
            NeverTranslateClass.NeverTranslate("IsUnderlined"), typeof(bool), typeof(FormatTextBlockHyperlinksBehavior), new PropertyMetadata(false));

        /// <summary>
        /// XML-formatted string of plain text required for hyperlinks
        /// </summary>
        /// <example>Here is a link to the 
        /// &lt;a href="http://www.example.com/"&gt;
        /// Example&lt;/a&gt; page.
        /// </example>
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        /// <summary>
        /// Gets/Sets the command property, which holds an ICommand object to execute
        /// when a hyperlink is clicked
        /// </summary>
        public ICommand ClickCommand
        {
            get { return (ICommand)GetValue(ClickCommandProperty); }
            set { SetValue(ClickCommandProperty, value); }
        }

        /// <summary>
        /// Gets/Sets the color that should be used to display the HyperLink
        /// </summary>
        public Brush LinkColor
        {
            get { return (Brush)GetValue(LinkColorProperty); }
            set { SetValue(LinkColorProperty, value); }
        }

        /// <summary>
        /// Gets/Sets the color that should be used to display the HyperLink when not in a control
        /// with a hover effect (e.g. RuntimeToolbarView v. RibbonView)
        /// </summary>
        public Brush LinkColorOverride
        {
            get { return (Brush)GetValue(LinkColorOverrideProperty); }
            set { SetValue(LinkColorOverrideProperty, value); }
        }

        public bool IsUnderlined
        {
            get { return (bool)GetValue(IsUnderlinedProperty); }
            set { SetValue(IsUnderlinedProperty, value); }
        }

        /// <summary>
        /// OnAttached called by Framework when behavior is attached
        /// </summary>
        protected override void OnAttached()
        {
            if (AssociatedObject != null)
            {
                // Setup inlines of associated TextBlock
                this.AssociatedObject.Text = string.Empty;
                ConstructInlines(this, this.AssociatedObject.Inlines, Text);
            }
        }

        /// <summary>
        /// Called when the Text DependencyProperty has changed
        /// </summary>
        /// <param name="d">The DependencyObject which contains this Behavior</param>
        /// <param name="e">DependencyPropertyChangedArgs</param>
        private static void OnTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var behavior = d as FormatTextBlockHyperlinksBehavior;
            TextBlock textBlock = behavior?.AssociatedObject;

            if (textBlock != null)
            {
                ConstructInlines(behavior, textBlock.Inlines, (string)e.NewValue);
            }
        }

        /// <summary>
        /// Called when the ClickCommandProperty is changed
        /// </summary>
        /// <param name="d">The DependencyObject (behavior) attached to a TextBlock</param>
        /// <param name="e">The old and new ICommand object</param>
        private static void OnClickCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var behavior = d as FormatTextBlockHyperlinksBehavior;
            TextBlock textblock = behavior?.AssociatedObject;
            if (textblock == null)
            {
                return;
            }

            // Update all Hyperlink inlines
            UpdateHyperlinkCommands(textblock.Inlines, (ICommand)e.NewValue);
        }

        private static void OnLinkColorOverrideChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var behavior = d as FormatTextBlockHyperlinksBehavior;
            TextBlock textblock = behavior?.AssociatedObject;

            if (textblock == null)
            {
                return;
            }

            // Update LinkColorOverride all hyperlinks
            UpdateHyperlinkLinkColorOverrides(textblock.Inlines, (Brush)e.NewValue);
        }

        private static void UpdateHyperlinkLinkColorOverrides(InlineCollection inlineCollection, Brush newValue)
        {
            if (inlineCollection == null)
            {
                return;
            }

            var hyperlinks = inlineCollection.OfType<Hyperlink>().Select(inline => inline);

            foreach (Hyperlink inline in hyperlinks)
            {
                var behaviors = Interaction.GetBehaviors(inline);

                foreach (var hoverBehavior in behaviors)
                {
                    var ourHoverBehavior = hoverBehavior as HyperlinkHoverBehavior;
                    ourHoverBehavior.LinkColorOverride = newValue;
                }
            }
        }

        private static void UpdateHyperlinkCommands(IEnumerable<Inline> inlineCollection, ICommand command)
        {
            if (inlineCollection == null)
            {
                return;
            }

            var hyperlinks = inlineCollection.OfType<Hyperlink>()
                .Select(inline => inline)
                .Where(hyperlink => hyperlink.Command == null);

            foreach (Hyperlink inline in hyperlinks)
            {
                inline.Command = command;
            }
        }

        /// <summary>
        /// Takes provided text and adds Inline elements to replicate Hyperlink functionality
        /// </summary>
        /// <param name="behavior">The FormatTextBlockHyperlinksBehavior to take properties from</param>
        /// <param name="inlineCollection">The collection to add Inline elements to</param>
        /// <param name="text">The string to create inlines from</param>
        private static void ConstructInlines(FormatTextBlockHyperlinksBehavior behavior, InlineCollection inlineCollection, string text)
        {
            // Have to clear the collection before we process; otherwise, if we are reloading page content,
            // anchors will be duplicated.
            inlineCollection.Clear();
            behavior.AssociatedObject.Text = string.Empty;

            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            var hyperlink = string.Empty;
            var hyperlinkText = string.Empty;

            var xml = text.Split('<', '>');
            foreach (string segment in xml)
            {
                if (segment.Contains(NeverTranslateClass.NeverTranslate("href=")))
                {
                    hyperlink = GetHyperlink(segment);
                    hyperlinkText = null;
                }
                else if (segment.Equals(NeverTranslateClass.NeverTranslate("/a")))
                {
                    AddHyperlinkToCollection(hyperlink, hyperlinkText, behavior.ClickCommand, behavior.LinkColor, behavior.LinkColorOverride, behavior.IsUnderlined, inlineCollection);
                    hyperlink = null;
                    hyperlinkText = null;
                }
                else if (string.IsNullOrEmpty(hyperlink))
                {
                    inlineCollection.Add(new Run(segment));
                }
                else
                {
                    hyperlinkText = segment;
                }
            }
        }

        /// <summary>
        /// Get the hyperlink URI
        /// </summary>
        /// <param name="segment">The href=".." text</param>
        /// <returns>The URI required for navigation</returns>
        private static string GetHyperlink(string segment)
        {
            var uriSegments = segment.Split(new[] { '"', '\'' }, StringSplitOptions.RemoveEmptyEntries);
            return uriSegments.Length == 2 ? uriSegments[1] : string.Empty;
        }

        /// <summary>
        /// Takes a format-checked string, creates Hyperlink, adds relevant events and
        /// adds it to the provided collection.
        /// </summary>
        /// <param name="hlink">A valid Uri string</param>
        /// <param name="hlinkText">The text for the associated hyperlink</param>
        /// <param name="command">The ICommand to run use for this hyperlink when clicked</param>
        /// <param name="linkColor">The color of this link</param>
        /// <param name="linkColorOverride">The color of this link when it is not hovered and we're not in the ribbon</param>
        /// <param name="ulined">True if this should have a persistent underline, false if the underlines should just appear on hover</param>
        /// <param name="inlineCollection">The collection these inlines are added to</param>
        private static void AddHyperlinkToCollection(
            string hlink,
            string hlinkText,
            ICommand command,
            Brush linkColor,
            Brush linkColorOverride,
            bool ulined,
            ICollection<Inline> inlineCollection)
        {
            var run = new Run(hlinkText);
            if (string.IsNullOrEmpty(hlink) || string.IsNullOrEmpty(hlinkText))
            {
                inlineCollection.Add(run);
                return;
            }

            bool internalAnchor = hlink[0] == '#';
            Uri uri = internalAnchor ? new Uri(hlink, UriKind.Relative) : new Uri(hlink);
            ICommand linkCommand = internalAnchor ? IdentityWindowCommands.InternalAnchorCommand : command;

            TextDecorationCollection decorations = TextDecorations.Underline;
            if (!ulined)
            {
                decorations = null;
            }

            var hl = new Hyperlink(run)
            {
                Foreground = linkColor,
                TextDecorations = decorations,
                NavigateUri = uri,
                Command = linkCommand,
                CommandParameter = hlink
            };

            Interaction.GetBehaviors(hl).Add(new HyperlinkHoverBehavior { PermanentUnderline = ulined, LinkColorOverride = linkColorOverride });
            inlineCollection.Add(hl);
        }
    }
}
