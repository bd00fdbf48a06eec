using System.Runtime.Serialization;

namespace TelroRia.SDK.Model
{
    /// <summary>
    /// The session a client signs its requests with
    /// </summary>
    [DataContract]
    public partial class SessionInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SessionInfo" /> class.
        /// </summary>
        public SessionInfo(string Source = null, long? SessionId = null, string SessionName = null)
        {
            this.Source = Source;
            this.SessionId = SessionId;
            this.SessionName = SessionName;
        }

        /// <summary>
        /// Gets or Sets Source
        /// </summary>
        [DataMember(Name="Source", EmitDefaultValue=false)]
        public string Source { get; set; }

        /// <summary>
        /// Gets or Sets SessionId
        /// </summary>
        [DataMember(Name="SessionId", EmitDefaultValue=false)]
        public long? SessionId { get; set; }

        /// <summary>
        /// Gets or Sets SessionName
        /// </summary>
        [DataMember(Name="SessionName", EmitDefaultValue=false)]
        public string SessionName { get; set; }
    }
}
