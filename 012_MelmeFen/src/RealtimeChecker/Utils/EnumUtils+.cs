using System.Linq;

namespace MelmeFen.Utils
{
    public static class EnumUtils
    {
        #region Static constructor

        static EnumUtils()
        {
            _getDescription = ExtensionUtils.Memoize<System.Enum, string>(GetDescriptionImpl);
        }

        #endregion System

        #region Fields

        /// <summary>
        /// A function that takes a Enum element and returns a string with its description. Is used
        /// by the GetDescription method.
        /// </summary>
        private static readonly System.Func<System.Enum, string> _getDescription;

        #endregion System

        #region Methods

        /// <summary>
        /// Returns a string with the description of the specified <see cref="System.Enum"/> element.
        /// </summary>
        /// <param name="en">The Enum member whose description is to be obtained.</param>
        public static string GetDescription(System.Enum en) => _getDescription(en);

        /// <summary>
        /// Returns the number of flags that are set up in the value.
        /// </summary>
        public static int FlagCount(System.Enum value)
        {
            var intValue = System.Convert.ToInt32(value);

            var num = 0;
            while (intValue != 0)
            {
                num++;
                intValue &= intValue - 1;
            }

            return num;
        }

        /// <summary>
        /// Returns an array with the values of all the elements of the enumeration T.
        /// </summary>
        public static T[] GetValues<T>()
            => System.Enum.GetValues(typeof(T)).Cast<object>().Select(enumValue => (T) enumValue).ToArray();

        #endregion System

        #region Auxiliary methods

        /// <summary>
        /// Implements the GetDescription method, which returns a string with the description of the
        /// specified <see cref="System.Enum"/> element.
        /// </summary>
        /// <param name="en">The Enum member whose description is to be obtained.</param>
        private static string GetDescriptionImpl(System.Enum en)
        {
            var memberInformation = en.GetType().GetMember(en.ToString());

            if (memberInformation != null && memberInformation.Length > 0)
            {
                var descriptionAttributes
                    = memberInformation[0].GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);

                if (descriptionAttributes != null && descriptionAttributes.Length > 0)
                {
                    return ((System.ComponentModel.DescriptionAttribute) descriptionAttributes[0]).Description;
                }
            }

            return en.ToString();
        }

        #endregion Auxiliary methods
    }
}
