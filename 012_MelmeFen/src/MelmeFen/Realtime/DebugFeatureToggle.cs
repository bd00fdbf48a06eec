namespace MelmeFen.Realtime
{
    /// <summary>
    /// These constant settings are to disable code so libraries can be quickly built with code excised to demonstrate issues
    /// </summary>
    public static class DebugFeatureToggle
    {
        // Set true to disable the use of revision mode for applying suggestions
        public static bool DontUseRevisions { get; set; } = false;

        public static bool DontUserFormatting { get; set; } = false;

        // Set true to disable the a call to a webservice to get candidate suggestions
        public static bool DontGetHelp { get; set; } = false;

        // Set true to disable the forced ReDraw of the document when the ppc is activated
        public static bool DontforceRdrawOnActivate { get; set; } = false;

        // Set true to disable the double check that a block contains text after us processing it does not
        public static bool DontDoubleCheckBlocks { get; set; } = false;

        // Set true to disable the double check that a block length is constant where the blocks contains tidy tags
        public static bool DontDoubleCheckTidyTags { get; set; } = false;

        // Set true to disable the double check that a block length is constant after us processing it
        public static bool DontDoubleCheckBlocksLength { get; set; } = false;

        // Set true to disable ignoring shapes and fields
        public static bool IgnoreShapesAndFields { get; set; } = false;

        // Set true to disable the mark a block as notified after the initial scan
        public static bool DoNotMarkAllAsNotified { get; set; } = false;

    }
}
