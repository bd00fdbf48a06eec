/*
 * Builds strongly typed delegates from reflected methods and property getters so callers can
 * invoke them directly instead of through MethodInfo.Invoke. The name-based and getter overloads
 * both end in Delegate.CreateDelegate.
 */
using System;
using System.Reflection;

namespace PRITENO.UI
{
    internal static class DelegateHelper
    {
        /// <summary>
        /// Public instance and static members; only a value other than this makes the name-based
        /// overload look the method up with GetMethod.
        /// </summary>
        private const BindingFlags DefaultLookup = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public;

        public static T CreateDelegate<T>(MethodInfo method) where T : Delegate
        {
            return (T)Delegate.CreateDelegate(typeof(T), method);
        }

        public static T CreateDelegate<T>(Type target, string method, BindingFlags bindingAttr = DefaultLookup) where T : Delegate
        {
            if (bindingAttr != DefaultLookup)
            {
                var methodInfo = target.GetMethod(method, bindingAttr);
                return methodInfo != null ? CreateDelegate<T>(methodInfo) : null;
            }
            // With the default flags, Delegate.CreateDelegate binds a static method by name and
            // throws if none fits, while the branch above returns null for a missing method.
            return (T)Delegate.CreateDelegate(typeof(T), target, method);
        }

        public static Func<TType, TProperty> CreatePropertyGetter<TType, TProperty>(string name, BindingFlags bindingAttr = DefaultLookup, bool nonPublic = false)
        {
            var propertyInfo = typeof(TType).GetProperty(name, bindingAttr);
            if (propertyInfo != null)
            {
                // With nonPublic false, a non-public getter yields null here, so the whole call
                // returns null.
                var methodInfo = propertyInfo.GetGetMethod(nonPublic);
                if (methodInfo != null)
                {
                    return CreateDelegate<Func<TType, TProperty>>(methodInfo);
                }
            }
            return null;
        }
    }
}
