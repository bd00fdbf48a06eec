/*
 * Builds a string while keeping a running count of its length in text elements, so callers can
 * read the count without rescanning the built string.
 */
using MelmeFen.Utils;
using System.Text;

namespace MelmeFen.TextPositionMaps
{
    class StringBuilderWrapper
    {
        private readonly StringBuilder _builder = new StringBuilder();

        public int LengthInTextElements { get; private set; } = 0;

        public StringBuilderWrapper Append(string value) {
            _builder.Append(value);
            // Came up against a fence post issue, and the value was null
            if (!string.IsNullOrEmpty(value)) {
                LengthInTextElements += value.GetLengthInTextElements();
            }
            return this;
        }

        public override string ToString() {
            return _builder.ToString();
        }
    }
}
