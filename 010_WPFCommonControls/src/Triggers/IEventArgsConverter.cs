/*
 * Declares one Convert method that maps a value and a parameter to another object.
 */
using System;
using System.Windows.Controls;

namespace WPFCommonControls.Triggers
{
    public interface IEventArgsConverter
    {
        object Convert(object value, object parameter);
    }
}
