namespace BrideDor.Views.Controls
{
    /// <summary>A view that can be closed (a window).</summary>
    public interface ICloseable
    {
        void Close();
    }
}
