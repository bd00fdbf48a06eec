using System;
using System.ComponentModel;
using System.Linq;

namespace MelmeFen.Utils
{
    public static class EnumUtils<T>
        where T : struct
    {
        #region Static constructor

        static EnumUtils()
        {
            _getValues             = ExtensionUtils.Memoize<T>(GetValuesImpl);
            _getValueFromDescription = ExtensionUtils.Memoize<string, T>(GetValueFromDescriptionImpl);
        }

        #endregion

        #region Fields

        /// <summary>
        /// A function that returns an array of the values of the elements of the enumeration T.
        /// Is used by <see cref="GetValues"/>.
        /// </summary>
        private static readonly Func<T[]> _getValues;

        /// <summary>
        /// A function that takes a string with a description of the element of the enumeration type T
        /// and returns the corresponding value of this element. It is used by the GetValueFromDescription
        /// method.
        /// </summary>
        private static readonly Func<string, T> _getValueFromDescription;

        #endregion

        #region Methods

        /// <summary>
        /// Returns an array with the values of all the elements of the enumeration T.
        /// </summary>
        public static T[] GetValues() => _getValues();

        /// <summary>
        /// Converts the string representation of the name of the element or elements of the enumeration
        /// T to the equivalent enumeration object. Regardless of case.
        /// </summary>
        /// <param name="value">String containing the name of one or more listed constants T.</param>
        /// <returns></returns>
        public static T Parse(string value) => (T) Enum.Parse(typeof(T), value, true);

        /// <summary>
        /// Converts a string representation of the label or elements of the enumerable type T to its
        /// equivalent. Returns null if the conversion did not succeed.
        /// </summary>
        /// <param name="value">String containing the name of one or more constants T.</param>
        /// <returns></returns>
        public static T? TryParse(string value) => Enum.TryParse(value, out T result) ? result : (T?) null;

        /// <summary>
        /// Returns the value of the element T, having the specified description.
        /// </summary>
        /// <param name="description">Description of the item to return.</param>
        /// <returns></returns>
        public static T GetValueFromDescription(string description) => _getValueFromDescription(description);

        /// <summary>
        /// Implements the GetValues method, which returns an array with the values of all the elements
        /// of the enumeration T.
        /// </summary>
        private static T[] GetValuesImpl() => Enum.GetValues(typeof(T)).Cast<object>().Select(enumValue => (T) enumValue).ToArray();

        /// <summary>
        /// Returns the value of the element T, having the specified description.
        /// </summary>
        /// <param name="description">Description of the item to return.</param>
        /// <returns></returns>
        private static T GetValueFromDescriptionImpl(string description)
        {
            foreach (var member in typeof(T).GetMembers())
            {
                var attributes = member.GetCustomAttributes(typeof(DescriptionAttribute), false);
                if (attributes != null && attributes.Length > 0)
                {
                    // find by description
                    if (((DescriptionAttribute) attributes[0]).Description == description)
                    {
                        return Parse(member.Name);
                    }
                }
                else
                {
                    // find by name
                    if (member.Name == description)
                    {
                        return Parse(member.Name);
                    }
                }
            }

            return default;
        }

        #endregion
    }
}
