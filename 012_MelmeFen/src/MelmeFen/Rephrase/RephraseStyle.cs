/*
 * Rephrasing modes, from None and Normal through tone and length variants to targeted edits such
 * as removing adverbs or using stronger verbs.
 */
namespace MelmeFen.Rephrase
{
    public enum RephraseStyle
    {
        None,
        Normal,
        Formal,
        Informal,
        Longer,
        Shorter,
        Enrich,
        RemoveAdverb,
        SplitInfinitive,
        PassiveVoiceToActive,
        NormalWithContext,
        Jargon,
        Transitions,
        StrongerVerb,
        Simplify,
        EmotionTell,
        VividVerbsParagraph,
        Sensory
    }
}
