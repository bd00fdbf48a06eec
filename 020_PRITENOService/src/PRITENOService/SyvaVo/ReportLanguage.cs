/*
 * Defines the report language values; an unset ReportLanguage defaults to En (0).
 */
namespace SyvaVo
{
    public enum ReportLanguage
    {
        En, Es,
        /// <summary>
        /// All is 2, numbered after En (0) and Es (1).
        /// </summary>
        All
    }
}
