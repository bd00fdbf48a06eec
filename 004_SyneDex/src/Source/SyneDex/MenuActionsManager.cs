/*
 * Implements the main ribbon actions interface as a singleton. The constructor is private, so
 * Instance is the only object that can be created.
 */
using System;
using EvleLio.Common.MainRibbonMnu;

namespace SyneDex
{
    public class MenuActionsManager : IMainRibbonActionsManager
    {
        #region Constructors

        private MenuActionsManager()
        {
        }

        #endregion Constructors

        #region Fields

        public static MenuActionsManager Instance = new MenuActionsManager();

        #endregion Fields

        #region Methods

        public void DoAction(EnumMainRibbonActions action)
        {
            //Stubs. We just need these to successfully compile
        }

        public void DoActionByName(string actionName)
        {
            //Stubs. We just need these to successfully compile
        }

        /// <summary>
        /// Parsing ignores case, so "save" and "Save" resolve to the same member. A null or unknown
        /// name falls back to the enum's zero value, which callers cannot tell apart from a real
        /// match on that member.
        /// </summary>
        public EnumMainRibbonActions GetActionByName(string actionName) =>
            Enum.TryParse(actionName, true, out EnumMainRibbonActions action) ? action : default(EnumMainRibbonActions);

        #endregion Methods
    }
}
