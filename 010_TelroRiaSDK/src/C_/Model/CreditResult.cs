/*
 * Holds three integer credit counts as settable properties, each defaulting to zero, with no
 * validation or serialization attributes.
 */
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.CompilerServices;

namespace TelroRia.SDK.Model
{
    public class CreditResult
    {
        public int PreviousCredits { get; set; }

        public int CurrentCredits { get; set; }

        public int  CreditsUsedToday { get; set; }
    }
}
