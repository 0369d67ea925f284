// Stand-in for Microsoft.Xaml.Behaviors.Wpf (not served by NuGet): the types 010 uses, handing on to System.Windows.Interactivity.
using System;
using System.Windows;

namespace Microsoft.Xaml.Behaviors
{
    public abstract class Behavior<T> : System.Windows.Interactivity.Behavior<T> where T : DependencyObject
    {
    }

    public abstract class TargetedTriggerAction<T> : System.Windows.Interactivity.TargetedTriggerAction<T> where T : class
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class TypeConstraintAttribute : Attribute
    {
        public TypeConstraintAttribute(Type constraint)
        {
        }
    }
}
