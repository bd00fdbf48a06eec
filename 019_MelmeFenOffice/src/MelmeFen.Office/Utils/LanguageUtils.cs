/*
 * Maps a Word language ID to the API language enum. Four English variants get their own values,
 * ten other English regions fall back to generic En, and anything else, null included, gives null.
 */
using ManagedOffice;
using Microsoft.Office.Interop.Word;
using MelmeFen.Realtime.ApiClasses;

namespace MelmeFen.Utils
{
    public static class LanguageUtils
    {
        public static ApiLanguageEnum? GetApiLanguage(WdLanguageID? language)
        {
            if (language.HasValue)
                switch (language.Value)
                {
                    case WdLanguageID.wdEnglishUS:
                        return ApiLanguageEnum.EnUS;
                    case WdLanguageID.wdEnglishUK:
                        return ApiLanguageEnum.EnUK;
                    case WdLanguageID.wdEnglishAUS:
                        return ApiLanguageEnum.EnAU;
                    case WdLanguageID.wdEnglishCanadian:
                        return ApiLanguageEnum.EnCA;
                    // Example: wdEnglishIreland and wdEnglishPhilippines both become En, with no
                    // regional detail kept.
                    case WdLanguageID.wdEnglishNewZealand:
                    case WdLanguageID.wdEnglishIreland:
                    case WdLanguageID.wdEnglishSouthAfrica:
                    case WdLanguageID.wdEnglishJamaica:
                    case WdLanguageID.wdEnglishCaribbean:
                    case WdLanguageID.wdEnglishBelize:
                    case WdLanguageID.wdEnglishTrinidadTobago:
                    case WdLanguageID.wdEnglishZimbabwe:
                    case WdLanguageID.wdEnglishPhilippines:
                    case WdLanguageID.wdEnglishIndonesia:
                        return ApiLanguageEnum.En;
                }
            // Reached for a null input and for every ID not listed above, including all
            // non-English languages, so callers must handle a null result.
            return null;
        }
    }
}
