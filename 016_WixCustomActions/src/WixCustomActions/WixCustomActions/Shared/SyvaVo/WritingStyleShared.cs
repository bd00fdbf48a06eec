/*
 * Lists writing styles, each with a display label in a Description attribute that reflection can
 * read.
 */
using System.ComponentModel;

namespace SyvaVo
{
    public enum WritingStyleShared 
    {
        [Description("Not Set")]
        NotSet = 0,
        /// <summary>
        /// Members without explicit values count up from NotSet's zero, so General is 1 and Script
        /// is 8.
        /// </summary>
        [Description("General")]
        General,
        [Description("Academic")]
        Academic,
        [Description("Business")]
        Business,
        [Description("Technical")]
        Technical,
        [Description("Creative")]
        Creative,
        [Description("Casual")]
        Casual,
        [Description("Web")]
        Web,
        [Description("Script")]
        Script,
    }
}
