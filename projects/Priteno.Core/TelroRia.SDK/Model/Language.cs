namespace TelroRia.SDK.Model
{
    public enum Language
    {
    }
}
