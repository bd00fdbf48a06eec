/*
 * Declares the ribbon action names and the contract for running them by value or by name. The
 * member names also serve as menu ids: MainRibbonMenuUtil compares item ids with lowercased names,
 * so renaming Plagiarism, Financial or Critique changes which menu items get filtered.
 */
namespace EvleLio.Common.MainRibbonMnu
{
    public enum EnumMainRibbonActions
    {
        NONE,
        AllRepeats,
        AllIteration,
        AllSentences,
        ButtonPanelAccept,
        Cliche,
        CloseRepeat,
        Combo,
        Consistency,
        Dialog,
        Dva,
        Grammar,
        Homonym,
        House,
        Initial,
        More,
        Overusedonly,
        Pacing,
        ParagraphReadability,
        Passive,
        Plagiarism,
        Preadability,
        Purchase,
        Readability,
        SentenceStructure,
        Slength,
        Ssentences,
        SsentencesNoGlue,
        Summary2n,
        Critique,
        Thesaurus,
        Transition,
        VagueWord,
        Financial,
        WordCloud,
        Check
    }

    public interface IMainRibbonActionsManager
    {
        void DoAction(EnumMainRibbonActions action);
        /// <summary>
        /// Converts an action name to its enum value.
        /// </summary>
        EnumMainRibbonActions GetActionByName(string actionName);

        void DoActionByName(string actionName);
    }
}
