namespace MelmeFen.TextPositionMaps;

/// <summary>
/// Class to record the position and type of label for each list.
/// </summary>
public class ParagraphLabel
{
    public ParagraphLabel(int start, string listLabel, int listLevelNumber, string fullLabel)
    {
        Start = start;
        Label = listLabel;
        Level = listLevelNumber;
        FullLabel = fullLabel;
    }

    public int Start { get; set; }
    public string Label { get; set; }
    public int Level { get; set; }
    public string FullLabel { get; set; }
}
