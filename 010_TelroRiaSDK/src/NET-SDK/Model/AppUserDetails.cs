using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace TelroRia.SDK.Model
{
    [DataContract]
    public record AppUserDetails
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AppUserDetails" /> class.
        /// </summary>
        public AppUserDetails(bool? PromptToRenew = default, bool? PromptToTweet = default, bool? PromptToNewsletter = default, Dictionary<string, bool?> Experiments = null, bool? IsPremium = default, string UserName = null, string RealName = null, long? Id = default, bool? IsTentative = default, bool? IsLifetime = default, bool? IsApi = default, bool? IsBg = default, bool? IsNewsletter = default, bool? UseHaytInWebeditor = default, bool? ShowIntroVideo = default, bool? HeavyGrammar = default, string Country = null, string Currency = null, string Email = null, List<string> Features = null, string UserType = null, int? DefaultWritingStyle = default, string SnippetStartCharacter = null, string Avatar = null, int? PremiumType = default, int? PremiumPlanType = default)
        {
            this.PromptToRenew = PromptToRenew;
            this.PromptToTweet = PromptToTweet;
            this.PromptToNewsletter = PromptToNewsletter;
            this.Experiments = Experiments;
            this.IsPremium = IsPremium;
            this.UserName = UserName;
            this.RealName = RealName;
            this.Id = Id;
            this.IsTentative = IsTentative;
            this.IsLifetime = IsLifetime;
            this.IsApi = IsApi;
            this.IsBg = IsBg;
            this.IsNewsletter = IsNewsletter;
            this.UseHaytInWebeditor = UseHaytInWebeditor;
            this.ShowIntroVideo = ShowIntroVideo;
            this.HeavyGrammar = HeavyGrammar;
            this.Country = Country;
            this.Currency = Currency;
            this.Email = Email;
            this.Features = Features;
            this.UserType = UserType;
            this.DefaultWritingStyle = DefaultWritingStyle;
            this.SnippetStartCharacter = SnippetStartCharacter;
            this.Avatar = Avatar;
            this.PremiumType = PremiumType;
            this.PremiumPlanType = PremiumPlanType;
        }

        /// <summary>
        /// Gets or Sets PromptToRenew
        /// </summary>
        [DataMember(Name = "promptToRenew", EmitDefaultValue = false)]
        public bool? PromptToRenew { get; set; }

        /// <summary>
        /// Gets or Sets PromptToTweet
        /// </summary>
        [DataMember(Name = "promptToTweet", EmitDefaultValue = false)]
        public bool? PromptToTweet { get; set; }

        /// <summary>
        /// Gets or Sets PromptToNewsletter
        /// </summary>
        [DataMember(Name = "promptToNewsletter", EmitDefaultValue = false)]
        public bool? PromptToNewsletter { get; set; }

        /// <summary>
        /// Gets or Sets Experiments
        /// </summary>
        [DataMember(Name = "experiments", EmitDefaultValue = false)]
        public Dictionary<string, bool?> Experiments { get; set; }

        /// <summary>
        /// Gets or Sets IsPremium
        /// </summary>
        [DataMember(Name = "isPremium", EmitDefaultValue = false)]
        public bool? IsPremium { get; set; }

        /// <summary>
        /// Gets or Sets UserName
        /// </summary>
        [DataMember(Name = "userName", EmitDefaultValue = false)]
        public string UserName { get; set; }

        /// <summary>
        /// Gets or Sets RealName
        /// </summary>
        [DataMember(Name = "realName", EmitDefaultValue = false)]
        public string RealName { get; set; }

        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public long? Id { get; set; }

        /// <summary>
        /// Gets or Sets IsTentative
        /// </summary>
        [DataMember(Name = "isTentative", EmitDefaultValue = false)]
        public bool? IsTentative { get; set; }

        /// <summary>
        /// Gets or Sets IsLifetime
        /// </summary>
        [DataMember(Name = "isLifetime", EmitDefaultValue = false)]
        public bool? IsLifetime { get; set; }

        /// <summary>
        /// Gets or Sets IsApi
        /// </summary>
        [DataMember(Name = "isApi", EmitDefaultValue = false)]
        public bool? IsApi { get; set; }

        /// <summary>
        /// Gets or Sets IsBg
        /// </summary>
        [DataMember(Name = "isBg", EmitDefaultValue = false)]
        public bool? IsBg { get; set; }

        /// <summary>
        /// Gets or Sets IsNewsletter
        /// </summary>
        [DataMember(Name = "isNewsletter", EmitDefaultValue = false)]
        public bool? IsNewsletter { get; set; }

        /// <summary>
        /// Gets or Sets UseHaytInWebeditor
        /// </summary>
        [DataMember(Name = "useHaytInWebeditor", EmitDefaultValue = false)]
        public bool? UseHaytInWebeditor { get; set; }

        /// <summary>
        /// Gets or Sets ShowIntroVideo
        /// </summary>
        [DataMember(Name = "ShowIntroVideo", EmitDefaultValue = false)]
        public bool? ShowIntroVideo { get; set; }

        /// <summary>
        /// Gets or Sets HeavyGrammar
        /// </summary>
        [DataMember(Name = "heavyGrammar", EmitDefaultValue = false)]
        public bool? HeavyGrammar { get; set; }

        /// <summary>
        /// Gets or Sets Country
        /// </summary>
        [DataMember(Name = "country", EmitDefaultValue = false)]
        public string Country { get; set; }

        /// <summary>
        /// Gets or Sets Currency
        /// </summary>
        [DataMember(Name = "currency", EmitDefaultValue = false)]
        public string Currency { get; set; }

        /// <summary>
        /// Gets or Sets Email
        /// </summary>
        [DataMember(Name = "Email", EmitDefaultValue = false)]
        public string Email { get; set; }

        /// <summary>
        /// Gets or Sets Features
        /// </summary>
        [DataMember(Name = "features", EmitDefaultValue = false)]
        public List<string> Features { get; set; }

        /// <summary>
        /// Gets or Sets UserType
        /// </summary>
        [DataMember(Name = "UserType", EmitDefaultValue = false)]
        public string UserType { get; set; }

        /// <summary>
        /// Gets or Sets DefaultWritingStyle
        /// </summary>
        [DataMember(Name = "DefaultWritingStyle", EmitDefaultValue = false)]
        public int? DefaultWritingStyle { get; set; }

        /// <summary>
        /// Gets or Sets SnippetStartCharacter
        /// </summary>
        [DataMember(Name = "SnippetStartCharacter", EmitDefaultValue = false)]
        public string SnippetStartCharacter { get; set; }

        /// <summary>
        /// Gets or Sets Avatar
        /// </summary>
        [DataMember(Name = "Avatar", EmitDefaultValue = false)]
        public string Avatar { get; set; }

        /// <summary>
        /// Gets or Sets PremiumType
        /// </summary>
        [DataMember(Name = "PremiumType", EmitDefaultValue = false)]
        public int? PremiumType { get; set; }

        /// <summary>
        /// Gets or Sets PremiumPlanType
        /// </summary>
        [DataMember(Name = "PremiumPlanType", EmitDefaultValue = false)]
        public int? PremiumPlanType { get; set; }
    }
}
