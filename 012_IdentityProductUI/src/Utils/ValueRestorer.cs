/*
 * Runs an action, then restores the referenced variable to its earlier value, even if the action
 * throws.
 */
using System;

namespace Identity.Product.UI.Utils
{
    public static class ValueRestorer
    {
        public static void CallAction<T>(ref T value, Action action)
        {
            var initialValue = value;
            try
            {
                action.Invoke();
            }
            finally
            {
                value = initialValue;
            }
        }
    }
}
