namespace MelmeFen.TextPositionMaps;

/// <summary>
/// Class to record the text, width and height of a label.
/// </summary>
public class TextFormattingExtraData
{
    public double Width { get; set; }
    public double Height { get; set; }
    
    public string Text { get; set; }
}
