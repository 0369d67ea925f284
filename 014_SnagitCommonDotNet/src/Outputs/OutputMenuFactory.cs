/*
 * Builds menu item view models from an output's menu definition. Each command first runs a
 * pre-action, which prepares a screencast for the screencast output and does nothing otherwise. It
 * then runs the button's callback and the shared output command in an order set by the item's
 * timing. Entries that are not buttons become null placeholders, so the returned list keeps the
 * source menu's positions.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using ObsaDex.DependencyInjection;
using ObsaDex.ExtensibilityFramework.Plugins;
using ObsaDex.ExtensibilityFramework.Plugins.Output;
using WPFCommonViewModel.Command;

namespace SnagitCommonDotNet.Outputs
{
    public class OutputMenuFactory
    {
        private readonly OutputViewModel _outputVm;
        private readonly ICommand _outputCommand;

        public OutputMenuFactory(OutputViewModel outputVm, ICommand outputCommand)
        {
            _outputVm = outputVm;
            _outputCommand = outputCommand;
        }

        /// <summary>
        /// Gets menu Items that will cause the outputService to be executed when clicked.
        /// </summary>
        public IEnumerable<MenuItemVm> GetOutputMenuViewModels()
        {
            var outputMenuVms = new List<MenuItemVm>();

            var menu = _outputVm.Menu;
            // A null menu yields an empty list rather than null.
            if (menu == null)
            {
                return outputMenuVms;
            }

            var outputAction = GetPreMenuAction();

            foreach (var menuItem in menu)
            {
                var button = menuItem as ButtonOutputMenuItem;
                if (button == null)
                {
                    outputMenuVms.Add(null);
                    continue;
                }

                var menuItemVm = new MenuItemVm
                {
                    Text = button.Text,
                    CommandParameter = _outputVm
                };

                // MenuItemClick runs the callback without the output command. QueueOutput executes
                // the output command before the callback. CompleteOutput runs the callback first
                // and then the output command. Any other timing runs only the pre-action.
                switch (button.OutputTiming)
                {
                    case MenuItemOutputTiming.MenuItemClick:
                        menuItemVm.Command = new RelayCommand<OutputViewModel>((_) =>
                        {
                            outputAction(_outputVm);
                            button.Callback?.Invoke();
                        });
                        break;
                    case MenuItemOutputTiming.QueueOutput:
                        menuItemVm.Command = new RelayCommand<OutputViewModel>((outputVm) =>
                        {
                            outputAction(_outputVm);
                            _outputCommand.Execute(outputVm);
                            button.Callback?.Invoke();
                        });
                        break;
                    case MenuItemOutputTiming.CompleteOutput:
                        menuItemVm.Command = new RelayCommand<OutputViewModel>((outputVm) =>
                        {
                            outputAction(_outputVm);
                            button.Callback?.Invoke();
                            _outputCommand.Execute(outputVm);
                        });
                        break;
                    default:
                        menuItemVm.Command = new RelayCommand<OutputViewModel>(outputAction);
                        break;
                }

                outputMenuVms.Add(menuItemVm);
            }

            return outputMenuVms;
        }

        /// <summary>
        /// Resolves the controller from the container once per menu build and chooses the action by
        /// comparing the view model's PluginId with OutputIds.ScreencastId.
        /// </summary>
        private Action<OutputViewModel> GetPreMenuAction()
        {
            var controller = Dependency.DependencyContainer.Resolve<IOutputController>();
            if (_outputVm.PluginId == OutputIds.ScreencastId)
            {
                return (_) =>
                {
                    controller.PrepareScreencast();
                };
            }
            else
            {
                return (_) => { };
            }
        }
    }
}
