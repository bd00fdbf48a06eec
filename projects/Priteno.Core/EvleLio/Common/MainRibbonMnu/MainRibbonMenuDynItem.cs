namespace EvleLio.Common.MainRibbonMnu
{
    /// <summary>
    /// A report entry of the main ribbon menu, as read from ResourceFiles.MainRibbonStructure.json.
    /// </summary>
    public class MainRibbonMenuDynItem
    {
        public string hotkey { get; set; }

        public string id { get; set; }

        public string name { get; set; }

        public string title { get; set; }

        public string group { get; set; }

        public string label { get; set; }
    }
}
