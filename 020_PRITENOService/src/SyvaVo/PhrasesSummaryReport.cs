/*
 * Sets up a fixed catalogue of report kinds as PritenoReport subclasses that hold only constants.
 * Each parameterless constructor passes five values to the base constructor: an identifier, a
 * display name, a description, a tag flag and an order number. It also passes an array of excluded
 * writing styles. Each RelevantLanguages getter returns either En and Es or the single value All.
 * The base keeps the excluded styles, and IsRelevantTo reports a style as relevant unless it
 * appears in that array. Several classes share display text and order and differ only in Name, so
 * Name is the value that tells them apart.
 */
using SyvaVo.Resources;

namespace SyvaVo
{
    public class PhrasesSummaryReport : PritenoReport
    {
        /// <summary>
        /// The empty style array leaves the base exclusion list empty, so
        /// IsRelevantTo(WritingStyleShared.Casual) finds nothing and returns true, as it does for
        /// every style. Tag display is off and Order is 80.
        /// </summary>
        public PhrasesSummaryReport()
            : base("phrases", PritenoSharedStrings.Repeated_Phrases_Summary, PritenoSharedStrings.Provides_a_summary_of_all_the_phrases_that_you_have_repeated_in_your_writing__Try_and_cut_down_on_repeats_, false, 80,
                            new WritingStyleShared[]
                            {

                            })
        { }

        public override ReportLanguage[] RelevantLanguages
        {
            // A new array is built on each read, so a caller that changes the returned array does
            // not change what later reads return.
            get { return new []{ReportLanguage.En,ReportLanguage.Es }; }
        }
    }

    public class PhrasesSummaryReport2 : PritenoReport
    {
        /// <summary>
        /// Display name, description, tag flag, order and languages all match PhrasesSummaryReport,
        /// and only the Name "phrases2" separates the two, so anything choosing between them must
        /// go by Name.
        /// </summary>
        public PhrasesSummaryReport2()
            : base("phrases2", PritenoSharedStrings.Repeated_Phrases_Summary, PritenoSharedStrings.Provides_a_summary_of_all_the_phrases_that_you_have_repeated_in_your_writing__Try_and_cut_down_on_repeats_, false, 80,
                            new WritingStyleShared[]
                            {

                            })
        {

        }

        public override ReportLanguage[] RelevantLanguages
        {
            get { return new[] { ReportLanguage.En, ReportLanguage.Es }; }
        }
    }

    public class OverviewReport : PritenoReport
    {
        /// <summary>
        /// Display name and description are literal English strings rather than
        /// PritenoSharedStrings entries, so this text is edited here. Order 11 is one above the 10
        /// that FullReport passes and is the lowest order in this file.
        /// </summary>
        public OverviewReport()
            : base("overview", "Overview Report", "Gives you an overview of the key metrics for your document.", false, 11,
                            new WritingStyleShared[]
                            {
                            })
        {
        }

        public override ReportLanguage[] RelevantLanguages
        {
            // Returns a one-element array holding All rather than the En and Es pair that
            // PhrasesSummaryReport returns.
            get { return new[] { ReportLanguage.All }; }
        }
    }

    public class CloseRepeatReport : PritenoReport
    {
        /// <summary>
        /// Display name, description, tag flag, order 90 and En/Es languages are the same as in
        /// WordsAndPhrasesReport, and the two differ only by Name: "closerepeat" versus
        /// "wordsphrases".
        /// </summary>
        public CloseRepeatReport()
            : base("closerepeat", PritenoSharedStrings.Repeats_Check, PritenoSharedStrings.Highlights_any_words_and_phrases_that_you_have_repeated_within_a_short_space_of_writing__Try_and_think_of_something_else_to_say_, true, 90,
                            new WritingStyleShared[]
                            {

                            })
        { }

        public override ReportLanguage[] RelevantLanguages
        {
            get { return new[] { ReportLanguage.En, ReportLanguage.Es }; }
        }
    }

    public class AllRepeatsReport : PritenoReport
    {
        /// <summary>
        /// Reuses the Repeats_Check display name with its own literal description and All
        /// languages, so three reports here share that display name and order 90.
        /// </summary>
        public AllRepeatsReport()
            : base("allrepeats", PritenoSharedStrings.Repeats_Check, "Highlights words and phrases that you've used repeatedly in your text", true, 90,
                            new WritingStyleShared[]
                            {
                            })
        { }

        public override ReportLanguage[] RelevantLanguages
        {
            get { return new[] { ReportLanguage.All }; }
        }
    }

    public class WordsAndPhrasesReport : PritenoReport
    {
        /// <summary>
        /// Because order 90 is also used by CloseRepeatReport and AllRepeatsReport, Order alone
        /// does not fix the relative position of these three reports.
        /// </summary>
        public WordsAndPhrasesReport()
            : base("wordsphrases", PritenoSharedStrings.Repeats_Check, PritenoSharedStrings.Highlights_any_words_and_phrases_that_you_have_repeated_within_a_short_space_of_writing__Try_and_think_of_something_else_to_say_, true, 90,
                            new WritingStyleShared[]
                            {
                            })
        { }

        public override ReportLanguage[] RelevantLanguages
        {
            get { return new[] { ReportLanguage.En, ReportLanguage.Es }; }
        }
    }

    public class DialogReport : PritenoReport
    {
        /// <summary>
        /// Excludes Business and Academic, so IsRelevantTo(Business) returns false and
        /// IsRelevantTo(Casual) returns true. Academic is listed twice, and Contains gives the same
        /// answer as if it were listed once.
        /// </summary>
        public DialogReport()
            : base("dialog", PritenoSharedStrings.Dialogue_Tags_Check, PritenoSharedStrings.Highlights_the_dialogue_tags_in_your_text__Editors_prefer_minimal_use_of_all_dialogue_tags__except_for__said___, true, 80,
                            new[] { WritingStyleShared.Business, WritingStyleShared.Academic, WritingStyleShared.Academic })
        { }

        public override ReportLanguage[] RelevantLanguages
        {
            get { return new[] { ReportLanguage.En, ReportLanguage.Es }; }
        }
    }

    public class TransitionReport : PritenoReport
    {
        /// <summary>
        /// Casual is the only excluded style, so IsRelevantTo(Casual) is false while Academic and
        /// Business stay relevant. The display text is literal English rather than a
        /// PritenoSharedStrings entry.
        /// </summary>
        public TransitionReport()
            : base("transition", "Transitions Report", "Highlights the transitions in your report. Transitions help organize ideas. Writing that is short on transitions is often hard to follow. Non-fiction writing that has under 1 transition per 4 sentences tends to be less understandable.", true, 120,
                            new[] { WritingStyleShared.Casual })
        {
        }

        public override ReportLanguage[] RelevantLanguages
        {
            get { return new[] { ReportLanguage.All }; }
        }
    }

    public class HomonymReport : PritenoReport
    {
        /// <summary>
        /// The exclusion list is empty, so the report is relevant to every writing style. Order 120
        /// ties with TransitionReport and PacingReport.
        /// </summary>
        public HomonymReport()
            : base("homonym", PritenoSharedStrings.Homonym_Check, PritenoSharedStrings.Helps_you_check_for_incorrect_word_usage__Homonyms_are_words_which_sound_alike_yet_are_spelled_differently__For_example__there__their_and_they_re_or_raw_and_roar_, true, 120,
                            new WritingStyleShared[]
                            {

                            })
        { }

        public override ReportLanguage[] RelevantLanguages
        {
            get { return new[] { ReportLanguage.All }; }
        }
    }

    public class StyleReport : PritenoReport
    {
        /// <summary>
        /// Name is "passive" rather than a value matching the class name, so code that looks this
        /// report up by Name must use that string.
        /// </summary>
        public StyleReport()
            : base("passive", PritenoSharedStrings.Writing_Style_Check, PritenoSharedStrings.Highlights_areas_where_your_writing_style_might_be_improved__such_as_use_of_passive_and_hidden_verbs_, true, 30,
                            new WritingStyleShared[]
                            {

                            })
        { }

        public override ReportLanguage[] RelevantLanguages
        {
            get { return new[] { ReportLanguage.En, ReportLanguage.Es }; }
        }
    }

    public class SentenceStructureReport : PritenoReport
    {
        /// <summary>
        /// Order 30 ties with StyleReport. The identifier uses an underscore, so a lookup must
        /// match "sentence_structure" exactly.
        /// </summary>
        public SentenceStructureReport()
            : base("sentence_structure", PritenoSharedStrings.Sentence_Structure, PritenoSharedStrings.Compares_your_usage_of_different_sentence_structures_to_published_texts_in_your_genre_, true, 30,
                            new WritingStyleShared[]
                            {

                            })
        { }

        public override ReportLanguage[] RelevantLanguages
        {
            get { return new[] { ReportLanguage.All }; }
        }
    }

    public class OverusedWordsReport : PritenoReport
    {
        /// <summary>
        /// Name is "overusedonly". Order 20 is the lowest in this file after OverviewReport's 11.
        /// </summary>
        public OverusedWordsReport()
            : base("overusedonly", PritenoSharedStrings.Overused_Words_Check, PritenoSharedStrings.Compares_the_frequency_of_commonly_overused_words_in_your_text_to_published_writing_to_give_you_an_indication_of_where_you_may_be_over_using_words_, true, 20,
                            new WritingStyleShared[]
                            {

                            })
        { }

        public override ReportLanguage[] RelevantLanguages
        {
            get { return new[] { ReportLanguage.En, ReportLanguage.Es }; }
        }
    }

    public class ClicheReport : PritenoReport
    {
        /// <summary>
        /// No styles are excluded and languages are All, so IsRelevantTo returns true for any
        /// style. Order is 50.
        /// </summary>
        public ClicheReport()
            : base("cliche", PritenoSharedStrings.Cliches_and_Redundancies_Check, PritenoSharedStrings.Scours_your_work_for_cliches_and_highlights_them__Nobody_likes_to_read_a_cliche_so_best_to_avoid_them__Redundant_expressions_can_also_be_removed_as_they_say_the_same_thing_twice_, true, 50,
                            new WritingStyleShared[]
                            {

                            })
        { }

        public override ReportLanguage[] RelevantLanguages
        {
            get { return new[] { ReportLanguage.All }; }
        }
    }

    public class PacingReport : PritenoReport
    {
        /// <summary>
        /// Four styles are excluded, the most of any report here. IsRelevantTo returns false for
        /// Academic, Business, Technical and Web, and true for others such as Casual.
        /// </summary>
        public PacingReport()
            : base("pacing", PritenoSharedStrings.Pacing_Check, PritenoSharedStrings.Identifies_the_slower_paced_parts_of_your_manuscript__such_as_introspection_and_backstory_so_you_can_spread_them_out__Try_not_to_have_too_many_slower_paced_paragraphs_in_a_row_as_this_can_get_boring_, true, 120,
                            new[] { WritingStyleShared.Academic, WritingStyleShared.Business, WritingStyleShared.Technical, WritingStyleShared.Web })
        { }

        public override ReportLanguage[] RelevantLanguages
        {
            get { return new[] { ReportLanguage.All }; }
        }
    }

    public class SentenceLengthReport : PritenoReport
    {
        /// <summary>
        /// No exclusions, tag display on and order 40, with En and Es languages.
        /// </summary>
        public SentenceLengthReport()
            : base("slength", PritenoSharedStrings.Sentence_Length_Check, PritenoSharedStrings.Shows_a_visual_representation_of_the_sentences_lengths_of_your_writing__Try_and_vary_the_sentence_lengths_to_maintain_the_interest_of_the_reader_, true, 40,
                            new WritingStyleShared[]
                            {

                            })
        { }

        public override ReportLanguage[] RelevantLanguages
        {
            get { return new[] { ReportLanguage.En, ReportLanguage.Es }; }
        }
    }

    public class DictionReport : PritenoReport
    {
        /// <summary>
        /// Order 106 places this report between DialogReport's 80 and TransitionReport's 120 when
        /// sorted by Order.
        /// </summary>
        public DictionReport()
            : base("diction", PritenoSharedStrings.Diction_Check, PritenoSharedStrings.Provides_a_list_of_possible_diction_problems_and_suggestions_on_how_you_might_revise_them_, true, 106,
                            new WritingStyleShared[]
                            {

                            })
        { }

        public override ReportLanguage[] RelevantLanguages
        {
            get { return new[] { ReportLanguage.All }; }
        }
    }

    public class ReadabilityReport : PritenoReport
    {
        /// <summary>
        /// Tag display is off. Order 200 is the second-highest here, below ComboReport's 300.
        /// </summary>
        public ReadabilityReport()
            : base("readability", PritenoSharedStrings.Readability_Check, PritenoSharedStrings.Provides_a_series_of_readability_measures_for_your_text_so_you_can_determine_if_it_is_suitable_for_your_intended_audience_, false, 200,
                            new WritingStyleShared[]
                            {

                            })
        { }

        public override ReportLanguage[] RelevantLanguages
        {
            get { return new[] { ReportLanguage.All }; }
        }
    }

    public class StickySentencesReport : PritenoReport
    {
        /// <summary>
        /// Name "ssentences" is the only constructor value that differs from
        /// JustStickySentencesReport.
        /// </summary>
        public StickySentencesReport()
            : base("ssentences", PritenoSharedStrings.Sticky_Sentences_Check, PritenoSharedStrings.Shows_sticky_sentences_in_your_writing__Sticky_sentences_slow_your_reader_down__try_to_avoid_them_, true, 70,
                            new WritingStyleShared[]
                            {

                            })
        { }

        public override ReportLanguage[] RelevantLanguages
        {
            get { return new[] { ReportLanguage.En, ReportLanguage.Es }; }
        }
    }

    public class JustStickySentencesReport : PritenoReport
    {
        /// <summary>
        /// Every constructor value except Name matches StickySentencesReport: "ssentences_noglue"
        /// against "ssentences".
        /// </summary>
        public JustStickySentencesReport()
            : base("ssentences_noglue", PritenoSharedStrings.Sticky_Sentences_Check, PritenoSharedStrings.Shows_sticky_sentences_in_your_writing__Sticky_sentences_slow_your_reader_down__try_to_avoid_them_, true, 70,
                            new WritingStyleShared[]
                            {

                            })
        { }

        public override ReportLanguage[] RelevantLanguages
        {
            get { return new[] { ReportLanguage.En, ReportLanguage.Es }; }
        }
    }

    public class AcronymReport : PritenoReport
    {
        /// <summary>
        /// No exclusions and order 117, with En and Es languages.
        /// </summary>
        public AcronymReport()
            : base("acronym", PritenoSharedStrings.Acronym_Check, PritenoSharedStrings.Shows_all_the_acronyms_in_your_writing_and_highlights_where_they_haven_t_been_defined__or_have_been_defined_after_the_first_occurrence__or_have_been_defined_multiple_times_, true, 117,
                            new WritingStyleShared[]
                            {

                            })
        { }

        public override ReportLanguage[] RelevantLanguages
        {
            get { return new[] { ReportLanguage.En, ReportLanguage.Es }; }
        }
    }

    public class HouseStyleReport : PritenoReport
    {
        /// <summary>
        /// The empty exclusion list leaves the report relevant to every style. Order is 130.
        /// </summary>
        public HouseStyleReport()
            : base("house", PritenoSharedStrings.House_Style_Check, PritenoSharedStrings.A_blank_report_for_you_to_create_your_own_patterns_in__Ideal_for_a_house_style__Go_to_the_settings_screen_to_set_up_your_own_patterns__, true, 130,
                            new WritingStyleShared[]
                            {

                            })
        { }

        public override ReportLanguage[] RelevantLanguages
        {
            get { return new[] { ReportLanguage.En, ReportLanguage.Es }; }
        }
    }

    public class AlliterationReport : PritenoReport
    {
        public AlliterationReport()
            : base("alliteration", PritenoSharedStrings.Alliteration_Check, PritenoSharedStrings.Highlights_alliterations_in_your_writing__Alliterations_are_a_linguistic_tool_used_by_some_writers_for_effect_, true, 140,
                            new WritingStyleShared[]
                            {

                            })
        { }

        public override ReportLanguage[] RelevantLanguages
        {
            get { return new[] { ReportLanguage.En, ReportLanguage.Es }; }
        }
    }

    public class ConsistencyReport : PritenoReport
    {
        /// <summary>
        /// Tag display is off and order is 135, one below FinancialReport's 136.
        /// </summary>
        public ConsistencyReport()
            : base("consistency", PritenoSharedStrings.Consistency_Check, PritenoSharedStrings.Highlights_inconsistency_in_your_text__Picking_up_inconsistencies_in_your_text_can_be_one_of_the_hardest_editing_tasks_, false, 135,
                            new WritingStyleShared[]
                            {

                            })
        { }

        public override ReportLanguage[] RelevantLanguages
        {
            get { return new[] { ReportLanguage.En, ReportLanguage.Es }; }
        }
    }

    public class FinancialReport : PritenoReport
    {
        /// <summary>
        /// Tag display is off like ConsistencyReport, but languages are All rather than En and Es.
        /// </summary>
        public FinancialReport()
            : base("financial", PritenoSharedStrings.Financial_Check, PritenoSharedStrings.Highlights_financial_inconsistencies_in_your_text_, false, 136,
                            new WritingStyleShared[]
                            {

                            })
        { }

        public override ReportLanguage[] RelevantLanguages
        {
            get { return new[] { ReportLanguage.All }; }
        }
    }

    public class PronounReport : PritenoReport
    {
        /// <summary>
        /// Name is "initial" rather than a value matching the class name. Order is 145.
        /// </summary>
        public PronounReport()
            : base("initial", PritenoSharedStrings.Pronoun_Check, PritenoSharedStrings.Highlights_the_initial_pronouns_in_your_text__Repetitive_use_of_initial_pronouns_can_lead_to_boring_text__e_g__He_did_this__He_did_that__He_did_another_thing_, true, 145,
                            new WritingStyleShared[]
                            {

                            })
        { }

        public override ReportLanguage[] RelevantLanguages
        {
            get { return new[] { ReportLanguage.All }; }
        }
    }

    public class GrammarReport : PritenoReport
    {
        /// <summary>
        /// Order 60 sits between OverusedWordsReport's 20 and StickySentencesReport's 70.
        /// </summary>
        public GrammarReport()
            : base("grammar", PritenoSharedStrings.Grammar_Check, PritenoSharedStrings.Checks_your_text_for_grammar_errors_and_potential_word_mis_use_, true, 60,
                            new WritingStyleShared[]
                            {

                            })
        { }

        public override ReportLanguage[] RelevantLanguages
        {
            get { return new[] { ReportLanguage.En, ReportLanguage.Es }; }
        }
    }

    public class ComboReport : PritenoReport
    {
        /// <summary>
        /// Order 300 is the largest value in this file, so this report sorts last when reports are
        /// ordered by Order.
        /// </summary>
        public ComboReport()
            : base("combo", PritenoSharedStrings.Combo_Check, PritenoSharedStrings.Combine_your_favorite_reports_into_one_report__Go_to_the_settings_screen_to_choose_your_reports_, true, 300,
                            new WritingStyleShared[]
                            {

                            })
        { }

        public override ReportLanguage[] RelevantLanguages
        {
            get { return new[] { ReportLanguage.En, ReportLanguage.Es }; }
        }
    }
}
