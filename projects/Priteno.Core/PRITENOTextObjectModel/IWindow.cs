namespace PRITENOTextObjectModel
{
    public interface IWindow
    {
        IApplication Application { get; }
    }
}
