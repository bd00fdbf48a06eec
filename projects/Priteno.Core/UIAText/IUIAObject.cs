namespace UIAText
{
    /// <summary>
    /// An object of the UI Automation text model: it lives on the automation thread and belongs to an application.
    /// </summary>
    public interface IUIAObject
    {
        UIAApplication Application { get; }

        void VerifyAccess();
    }
}
