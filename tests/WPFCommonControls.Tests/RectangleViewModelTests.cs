using System.Collections.Generic;
using System.Windows;
using WPFCommonControls.ViewModels;
using Xunit;

namespace WPFCommonControls.Tests
{
    public class RectangleViewModelTests
    {
        private static List<string> Watch(RectangleViewModel vm)
        {
            var names = new List<string>();
            vm.PropertyChanged += (s, e) => names.Add(e.PropertyName);
            return names;
        }

        [Fact]
        public void SettingASideNotifiesItAndRect()
        {
            var vm = new RectangleViewModel(1, 2, 3, 4);
            var names = Watch(vm);

            vm.Width = 10;

            Assert.Equal(new[] { "Width", "Rect" }, names);
            Assert.Equal(new Rect(1, 2, 10, 4), vm.Rect);
        }

        [Fact]
        public void SettingTheSameValuesNotifiesNothing()
        {
            var vm = new RectangleViewModel(new Rect(1, 2, 3, 4));
            var names = Watch(vm);

            vm.X = 1;
            vm.Rect = new Rect(1, 2, 3, 4);

            Assert.Empty(names);
        }

        [Fact]
        public void SettingRectUpdatesEverySideWithOneNotification()
        {
            var vm = new RectangleViewModel();
            var names = Watch(vm);

            vm.Rect = new Rect(5, 6, 7, 8);

            Assert.Equal(new[] { string.Empty }, names);
            Assert.Equal(new[] { 5d, 6, 7, 8 }, new[] { vm.X, vm.Y, vm.Width, vm.Height });
        }
    }
}
