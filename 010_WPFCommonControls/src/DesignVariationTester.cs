/*
 * Shows exactly one of its Variations as its only visual child, picking it once the element has
 * loaded. The pick first looks for a stored variant name: a string value named from
 * ExperimentName, under the current user's Software key, a fixed vendor subkey, ProductName and
 * ProductVersion. If no variant matches that name, it draws a variant at random, weighted by each
 * one's VariationChance, and writes that variant's VariationName back so the same user keeps
 * getting it. Measure and arrange pass straight through to the chosen child.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;
using Microsoft.Win32;
using WPFCommonControls.ExtensionMethods;

namespace WPFCommonControls
{
    /// <summary>
    /// Elements written as XAML content are added to Variations.
    /// </summary>
    [System.Windows.Markup.ContentProperty("Variations"), System.ComponentModel.DefaultProperty("Variations")]
    public class DesignVariationTester : FrameworkElement
    {
        FrameworkElement _designVariationToDisplay;

        public DesignVariationTester() : base()
        {
            // The registered default for Variations is null, so each instance creates its own
            // collection here. Without it, XAML content would have no collection to be added to.
            Variations = new ObservableCollection<FrameworkElement>();
            this.Loaded += SplitTester_Loaded;
        }

        /// <summary>
        /// The choice is made at load rather than in the constructor, because the properties and
        /// the Variations content are not yet set during construction.
        /// </summary>
        void SplitTester_Loaded(object sender, RoutedEventArgs e)
        {
            if (_designVariationToDisplay != null)
            { RemoveVisualChild(_designVariationToDisplay); }
            _designVariationToDisplay = GetDesignVariationToDisplay();
            AddVisualChild(_designVariationToDisplay);
            InvalidateMeasure();
        }

        /// <summary>
        /// A stored name that matches no variant falls through to a new random pick, and that pick
        /// overwrites the stored value.
        /// </summary>
        private FrameworkElement GetDesignVariationToDisplay()
        {
            FrameworkElement designVariationFromRegistry = LookupDesignVariationInRegistry();
            if(designVariationFromRegistry != null)
            { return designVariationFromRegistry; }

            FrameworkElement designVariationToDisplay = GetRandomDesignVariation();
            if (designVariationToDisplay != null)
            { StoreDesignVariation(designVariationToDisplay); }
            return designVariationToDisplay;
        }

        /// <summary>
        /// Each missing subkey in the chain is created under the current user. A value of any kind
        /// other than string counts as not stored.
        /// </summary>
        private FrameworkElement LookupDesignVariationInRegistry()
        {
            using (RegistryKey softwareKey = GetRegistryKey("Software"))
            using (RegistryKey vendorKey = GetRegistryKey(softwareKey, "ObsaDex"))
            using (RegistryKey productKey = GetRegistryKey(vendorKey, ProductName))
            using (RegistryKey productVersionKey = GetRegistryKey(productKey, ProductVersion))
            {
                string experimentKeyName = "DesignVariant" + ExperimentName;
                object registryDescriptionObject = productVersionKey.GetValue(experimentKeyName);
                if (registryDescriptionObject == null)
                { return null; }

                if(productVersionKey.GetValueKind(experimentKeyName) != RegistryValueKind.String)
                { return null; }

                string registryDescription = (string)registryDescriptionObject;
                return GetVariantWithName(registryDescription);
            }
        }

        private void StoreDesignVariation(FrameworkElement designVariation)
        {
            // The chain is opened the same way, with only the last key writable, because only that
            // key receives the value.
            using (RegistryKey softwareKey = GetRegistryKey("Software"))
            using (RegistryKey vendorKey = GetRegistryKey(softwareKey, "ObsaDex"))
            using (RegistryKey productKey = GetRegistryKey(vendorKey, ProductName))
            using (RegistryKey productVersionKey = GetRegistryKey(productKey, ProductVersion, true))
            {
                string experimentKeyName = "DesignVariant" + ExperimentName;
                productVersionKey.SetValue(experimentKeyName, GetVariationName(designVariation));
                productVersionKey.Close();
            }
        }

        /// <summary>
        /// Weights are scaled to integers so that Random.Next can pick a slot. If
        /// NumberOfDecimalPlaces gives 2 for chances of 0.5 and 0.25, the scalar is 100 and the
        /// range is 75, so the result falls in 0 to 74. The first variant then covers 0 to 49 and
        /// the second 50 to 75.
        /// </summary>
        private FrameworkElement GetRandomDesignVariation()
        {
            if (Variations.Count <= 0)
            { return null; }

            //These random operations are to set up implementing weighted probability 
            //in implementing random design
            int maxPlaces = Variations.Max(x => GetVariationChance(x).NumberOfDecimalPlaces());

            double randomScalar = Math.Pow(10, maxPlaces);
            int randomRange = Convert.ToInt32(Variations.Sum(x => GetVariationChance(x) * randomScalar));
            int randomResult = new Random(DateTime.Now.Millisecond).Next(0, randomRange);

            FrameworkElement randomDesignVariation = null;
            int randomLowerBound = 0;
            //Look to see what design this resulted in being
            foreach (FrameworkElement variation in Variations)
            {
                int randomUpperBound = randomLowerBound + Convert.ToInt32((GetVariationChance(variation) * randomScalar));
                // Convert.ToInt32 rounds each slice on its own, so the slices can sum to less than
                // the whole range. Widening the last slice by one keeps the top results from
                // matching no variant.
                if(Variations.Last().Equals(variation))
                {//Last one, so fill out the bounds
                    randomUpperBound = randomUpperBound + 1;
                }

                if (randomResult >= randomLowerBound && randomResult < randomUpperBound)
                {
                    randomDesignVariation = variation;
                }
                randomLowerBound = randomUpperBound;
            }

            return randomDesignVariation;
        }

        private FrameworkElement GetVariantWithName(string variantName)
        {
            // Variants without a name all share the empty-string default, so a stored empty name
            // resolves to the first of them.
            return Variations.FirstOrDefault(x => GetVariationName(x) == variantName);
        }

        private static RegistryKey GetRegistryKey(string keyName, bool writable = false)
        { return GetRegistryKey(Registry.CurrentUser, keyName, writable); }
        /// <summary>
        /// A missing subkey is created. A null parent or an empty name throws a plain Exception
        /// whose message names the key.
        /// </summary>
        private static RegistryKey GetRegistryKey(RegistryKey parentKey, string keyName, bool writable = false)
        {
            if (parentKey == null)
            { throw new Exception("DesignVariationTester: Parent key not set."); }
            if (String.IsNullOrEmpty(keyName))
            { throw new Exception("DesignVariationTester: " + keyName + " not set."); }
            return parentKey.CreateSubKey(keyName, writable) ?? throw new Exception("DesignVariationTester: " + keyName + " registry key missing.");
        }

        public string ProductName { get; set; }
        public string ProductVersion { get; set; }
        public string ExperimentName { get; set; }

        public static readonly DependencyProperty VariationsProperty = DependencyProperty.Register("Variations", typeof(ObservableCollection<FrameworkElement>), typeof(DesignVariationTester), new PropertyMetadata(null));
        public ObservableCollection<FrameworkElement> Variations
        {
            get { return (ObservableCollection<FrameworkElement>)GetValue(VariationsProperty); }
            set { SetValue(VariationsProperty, value); }
        }

        public static readonly DependencyProperty VariationNameProperty = DependencyProperty.RegisterAttached("VariationName", typeof(string), typeof(DesignVariationTester), new FrameworkPropertyMetadata(""));
        public static string GetVariationName(DependencyObject d)
        {
            return (string)d.GetValue(VariationNameProperty);
        }
        public static void SetVariationName(DependencyObject d, string value)
        {
            d.SetValue(VariationNameProperty, value);
        }

        /// <summary>
        /// The default chance of 1.0 gives every variant equal weight unless it is set.
        /// </summary>
        public static readonly DependencyProperty VariationChanceProperty = DependencyProperty.RegisterAttached("VariationChance", typeof(double), typeof(DesignVariationTester), new FrameworkPropertyMetadata(1.0));
        public static double GetVariationChance(DependencyObject d)
        {
            return (double)d.GetValue(VariationChanceProperty);
        }
        public static void SetVariationChance(DependencyObject d, double value)
        {
            d.SetValue(VariationChanceProperty, value);
        }

        /// <summary>
        /// VisualChildrenCount is 0 or 1, so WPF only ever asks for index 0, and the index is not
        /// checked.
        /// </summary>
        protected override Visual GetVisualChild(int index)
        {
            return _designVariationToDisplay;
        }
        protected override int VisualChildrenCount => _designVariationToDisplay != null ? 1 : 0;
        /// <summary>
        /// The control's desired size is the child's desired size, or 0 by 0 when no variant is
        /// shown.
        /// </summary>
        protected override Size MeasureOverride(Size availableSize)
        {
            double width = 0;
            double height = 0;

            if (_designVariationToDisplay != null)
            {
                _designVariationToDisplay.Measure(availableSize);
                width = Math.Max(width, _designVariationToDisplay.DesiredSize.Width);
                height = Math.Max(height, _designVariationToDisplay.DesiredSize.Height);
            }

            return new Size(width, height);
        }
        protected override Size ArrangeOverride(Size finalSize)
        {
            double width = 0;
            double height = 0;

            if (_designVariationToDisplay != null)
            {
                // The child is placed at the origin at its own desired size, not stretched to
                // finalSize, and the control reports that same size back.
                _designVariationToDisplay.Arrange(new Rect(new Point(), _designVariationToDisplay.DesiredSize));
                width = Math.Max(width, _designVariationToDisplay.DesiredSize.Width);
                height = Math.Max(height, _designVariationToDisplay.DesiredSize.Height);
            }

            return new Size(width, height);
        }
    }
}
