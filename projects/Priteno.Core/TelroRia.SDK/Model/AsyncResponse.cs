using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace TelroRia.SDK.Model
{
    /// <summary>
    /// The state of an asynchronous analysis task: pending until the server has the result of the request
    /// </summary>
    [DataContract]
    public class AsyncResponse<T>
    {
        /// <summary>
        /// Gets or Sets Status
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum StatusEnum
        {
            /// <summary>
            /// Enum Pending for Pending
            /// </summary>
            [EnumMember(Value = "Pending")]
            Pending = 0,
            /// <summary>
            /// Enum Completed for Completed
            /// </summary>
            [EnumMember(Value = "Completed")]
            Completed = 1,
            /// <summary>
            /// Enum Failed for Failed
            /// </summary>
            [EnumMember(Value = "Failed")]
            Failed = 2
        }

        /// <summary>
        /// Gets or Sets TaskId
        /// </summary>
        [DataMember(Name="TaskId", EmitDefaultValue=false)]
        public string TaskId { get; set; }

        /// <summary>
        /// Gets or Sets Status
        /// </summary>
        [DataMember(Name="Status", EmitDefaultValue=false)]
        public StatusEnum Status { get; set; }

        /// <summary>
        /// Gets or Sets Result
        /// </summary>
        [DataMember(Name="Result", EmitDefaultValue=false)]
        public T Result { get; set; }

        /// <summary>
        /// Gets or Sets Error
        /// </summary>
        [DataMember(Name="Error", EmitDefaultValue=false)]
        public string Error { get; set; }
    }
}
