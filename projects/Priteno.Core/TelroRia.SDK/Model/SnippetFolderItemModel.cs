using System.Runtime.Serialization;

namespace TelroRia.SDK.Model
{
    [DataContract]
    public partial class SnippetFolderItemModel
    {
        /// <summary>
        /// The snippet's name, the shortcut typed after the user's start character to insert it
        /// </summary>
        [DataMember(Name = "Name", EmitDefaultValue = false)]
        public string Name { get; set; }

        /// <summary>
        /// The snippet's content, text or HTML
        /// </summary>
        [DataMember(Name = "Content", EmitDefaultValue = false)]
        public string Content { get; set; }
    }
}
