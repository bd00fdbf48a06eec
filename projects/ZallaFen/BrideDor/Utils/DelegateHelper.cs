using System;
using System.Reflection;

namespace BrideDor.Utils
{
    public static class DelegateHelper
    {
        /// <summary>A delegate of type <typeparamref name="T"/> over the method <paramref name="method"/> of <paramref name="target"/>; null if there is none.</summary>
        public static T CreateDelegate<T>(Type target, string method, BindingFlags bindingAttr) where T : Delegate
        {
            var methodInfo = target.GetMethod(method, bindingAttr);
            return methodInfo != null ? (T)Delegate.CreateDelegate(typeof(T), methodInfo) : null;
        }
    }
}
