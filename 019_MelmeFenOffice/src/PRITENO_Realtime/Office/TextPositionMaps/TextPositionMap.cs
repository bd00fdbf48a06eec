/*
 * Maps positions in a checking string, built by concatenating document paragraphs, back to Word
 * document positions and turns string spans into highlight ranges. Callers record each paragraph
 * start with StoreParagraphStart in ascending string and document order, and add formatting
 * entries with optional size data through AddFormatting; the lookups then scan those lists.
 * GetRange turns a string start into a paragraph plus a character offset. It then either
 * highlights the paragraph's range moved by that offset or, when the paragraph holds an
 * Excel.Sheet.12 inline object, highlights the whole object with a fractional rectangle taken from
 * table row and cell sizes. Dispose releases the paragraph ranges held in the list.
 */
using ManagedOffice;
using Microsoft.Office.Interop.Word;
using MelmeFen.Office;
using MelmeFen.Realtime.ApiClasses;
using MelmeFen.ViewModels.Interfaces;
using MelmeFen.WordHighlights;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows;
using PRITENOTextObjectModel;
using Range = Microsoft.Office.Interop.Word.Range;

namespace MelmeFen.TextPositionMaps
{
  // The concept of this class is that it contains enough information to
  // determine where to position a word in the document to avoid other
  // markup
  public partial class TextPositionMap : ITextPositionMap, IDisposable
  {
    // List of parts of the document concatenated to form the text that
    // is being checked. Used to map positions in the checking text to
    // positions in the document.
    private readonly List<PositionMap> _positions = new List<PositionMap>();

    // Field positions
    private readonly List<FieldPositionMap> _fieldPositions = new List<FieldPositionMap>();

    // Formatting of text
    private readonly List<ApiTextFormatting> _formatting =
      new List<ApiTextFormatting>();

    /// <summary>
    /// Optional height and width for each formatting entry, read by GetHeight and GetWidth; an
    /// entry with no data counts as 0 in the table proportions.
    /// </summary>
    private readonly Dictionary<ApiTextFormatting, TextFormattingExtraData> _extraFormatting = new Dictionary<ApiTextFormatting, TextFormattingExtraData>();

    /// <summary>
    /// Create a TextPositionMap with a start and end range in the document
    /// </summary>
    /// <param name="start"></param>
    /// <param name="end"></param>
    public TextPositionMap(int start, int end)
    {
      Start = start;
      End = end;
    }

    /// <summary>
    /// The text as it is currently in the document
    /// </summary>
    string ITextPositionMap.CurrentText
    {
      get { return Text; }
    }

    
    public string Text { get; internal set; }

    /// <summary>
    /// Return a list of paragraph labels
    /// </summary>
    /// <returns></returns>
    public List<ParagraphLabel> GetParagraphLabels()
    {
      // Walks the paragraphs in stored order and builds each label from its nearest ancestor
      // level, so labels depend on the order of StoreParagraphStart calls.
      var labels = new List<ParagraphLabel>();

      // Maps a list level to the composed label most recently seen at that level.
      var lastParagraphLabel = new Dictionary<int, string>();

      foreach (var position in _positions)
      {
        var label = position.ListLabel;
        if (position.ListLevelNumber > 0)
        {
          bool found = false;
          // Searches from the level just above down to level 0 and uses only the first ancestor
          // found.
          for (int i = position.ListLevelNumber - 1; !found && i >= 0; i--)
          {
            if (lastParagraphLabel.TryGetValue(i, out var parentLabel))
            {
              found = true;

              // With parent "2", child "a" becomes "2.a" and child "(i)" becomes "2(i)", while
              // child "2.1" already starts with "2" and is kept as it is.
              if (!position.ListLabel.StartsWith(parentLabel))
              {
                if (position.ListLabel.StartsWith("("))
                {
                  label = parentLabel + position.ListLabel;
                }
                else
                {
                  label = parentLabel + "." + position.ListLabel;
                }
              }
            }
          }
        }

        // Each label keeps the raw list label and level next to the composed one.
        labels.Add(new ParagraphLabel(position.PositionInString, position.ListLabel,
          position.ListLevelNumber, label));

        // Paragraphs without a label leave the ancestor state unchanged; a labelled one replaces
        // its own level and clears levels below it up to 9, so a new sibling does not inherit an
        // older sibling's children.
        if (!string.IsNullOrEmpty(position.ListLabel))
        {
          lastParagraphLabel[position.ListLevelNumber] = label;
          for (int i = position.ListLevelNumber + 1; i < 10; i++)
          {
            if (lastParagraphLabel.ContainsKey(i))
            {
              lastParagraphLabel.Remove(i);
            }
          }
        }
      }

      return labels;
    }

    /// <summary>
    /// Return a list with the type of every paragraph
    /// </summary>
    public List<Tuple<int, ParagraphType>> GetParagraphTypes()
    {
      // One entry per stored paragraph, keyed by its position in the checking string.
      return _positions.Select(x => new Tuple<int, ParagraphType>(x.PositionInString, x.ParaType)).ToList();
    }

    /// <summary>
    /// The start of the range is a paragraph number and distance from
    /// the start of the paragraph
    /// </summary>
    public partial class PositionMapItem
    {
      /// <summary>
      /// StartOfWithinRange is the document position where the paragraph starts, and
      /// CharactersFromStart is the offset from there in the checking string.
      /// </summary>
      public PositionMapItem(int startOfWithinRange, int charactersFromStart,
        ManagedRange withinRange)
      {
        StartOfWithinRange = startOfWithinRange;
        CharactersFromStart = charactersFromStart;
        WithinRange = withinRange;
      }

      public int StartOfWithinRange { get; set; }
      public int CharactersFromStart { get; set; }
    }

    public int Start { get; }
    public int End { get; }


    /// <summary>
    /// Return the offset in the text of the paragraph and the characters from the start
    /// </summary>
    /// <param name="position"></param>
    /// <returns></returns>
    public PositionMapItem GetParagraphAndOffsetFromPosition(int position)
    {
      // Linear scan for the last paragraph whose string position is at or before the given one.
      // With paragraphs at string 0 (doc 100) and 50 (doc 180), position 30 gives start 100 and
      // offset 30; position 62 falls through to the last paragraph and gives start 180 and offset
      // 12.
      var cnt = _positions.Count;

      PositionMap previous = null;
      for (int i = 0; i < cnt; i++)
      {
        // If current is null or position greater than or equal to start position then look one more
        if (previous != null && position < _positions[i].PositionInString)
        {
          var start = previous.PositionInDoc;
          var chars = position - previous.PositionInString;
          var parent = previous.Parent;
          return new PositionMapItem(start, chars, parent);
        }

        previous = _positions[i];
      }

      // Positions at or after the last paragraph start are measured from that last paragraph.
      previous = _positions.LastOrDefault();

      if (previous != null)
      {
        var start = previous.PositionInDoc;
        var chars = position - previous.PositionInString;
        var parent = previous.Parent;
        return new PositionMapItem(start, chars, parent);

      }

      // With no stored paragraphs the result has no range.
      return new PositionMapItem(0, 0,null);
    }

    /// <summary>
    /// Return the range for the item at the position specified
    /// </summary>
    /// <param name="doc"></param>
    /// <param name="start"></param>
    /// <param name="end"></param>
    /// <returns></returns>
    public Range GetRangeIgnoreFormatting(Microsoft.Office.Interop.Word.Document doc,
      int start, int end)
    {
      // Counts characters from the start of the document and does not consult the stored paragraph
      // map. The start is moved first, then the end is moved by the span length.
      var range = doc.Range(0, 0);
      // The interop Move methods take object arguments, so the unit and count are boxed first.
      object units = WdUnits.wdCharacter;
      object position = start;
      range.MoveStart(units, position);
      object units1 = WdUnits.wdCharacter;
      object position1 = end - start;
      range.MoveEnd(units1, position1);

      return range;
    }

    public IOfficeRange GetRange(ISelectionWrapper doc,
      int start, int end, Color color, string originalText, bool hideProofing, RangeUnderlineStyle underlineStyle = RangeUnderlineStyle.WavyDoubleLine)
    {
      // The string start fixes both the paragraph range and the offset used below.
      var startpos = GetParagraphAndOffsetFromPosition(start);

      // Text inside the embedded object cannot be addressed as characters, so the whole object is
      // highlighted and the span is located with a fractional rectangle.
      if (InsideInlineShape(startpos.WithinRange, out var inlineShapeRange))
      {
        var r = new WordOverlayHighlight(inlineShapeRange, color, false, 
          originalText, hideProofing, underlineStyle, RangeBackgroundStyle.Pattern);

        // Extract the fomatting that's relevant to this range
        var formattings = _formatting.Where(x => x.Start <= start && x.End >= start).ToArray();

        // Only entries covering start are kept; entries with a null Start or End drop out because
        // lifted comparisons with null are false.
        var offset = GetOffsetFromFormatting(formattings, startpos, start, end);

        // Offset is expressed in fractions of the object's area, and OffsetStart records which
        // string position it was computed for.
        r.Offset = offset;
        r.OffsetStart = start;
        
        return r;
      }

      // Builds a collapsed highlight at the paragraph start, moves its start forward by the
      // offset, then extends its end by the span length.
      var worked = GetRange(startpos, color, true, originalText, hideProofing, underlineStyle);
      worked.MoveStart(startpos.CharactersFromStart);
      var chars = end - start;
      worked.MoveEnd(chars);

      return worked;
    }

    private bool InsideInlineShape(ManagedRange range,out ManagedRange inlineShapeRange)
    {
      // Only the first inline shape in the range is examined.
      using (var shapes = range.InlineShapes)
      {
        if (shapes.Count > 0)
        {
          using (var shape = shapes.First())
          {
            {
              inlineShapeRange = shape?.Range;
              string classType = shape?.OLEFormat?.ClassType;
              if (classType != null && classType.StartsWith("Excel.Sheet.12"))
              {
                return true;
              }
            }
          }
        }
      }

      // Also resets the out value when a first shape exists but its class type does not match.
      inlineShapeRange = null;
      return false;
    }

    private RectangleF GetOffsetFromFormatting(ApiTextFormatting[] formatting, PositionMapItem startpos, int start, int end)
    {
      // The first table, row and cell entries covering the start describe where the span sits.
      var table = formatting.FirstOrDefault(x => x.FormattingType == ApiTextFormatting.FormattingTypeEnum.Table);
      var tableRow = formatting.FirstOrDefault(x => x.FormattingType == ApiTextFormatting.FormattingTypeEnum.TableRow);
      var tableCell = formatting.FirstOrDefault(x => x.FormattingType == ApiTextFormatting.FormattingTypeEnum.TableCell);

      // All three must be present; otherwise the whole area is returned.
      if (table != null && tableRow != null && tableCell != null)
      {
        // Compute height and vertical offset of item of interest
        var cells = _formatting.Where(x => x.FormattingType == ApiTextFormatting.FormattingTypeEnum.TableRow && x.Start >= table.Start && x.End <= table.End).ToArray();

        // Rows of this table are those whose spans lie inside it. With row heights 10, 20 and 30
        // and the target in the middle row, top is 10/60 ≈ 0.17 and height is 20/60 ≈ 0.33.
        double totalHeight = cells.Sum(x => GetHeight(x));

        double topOfRow = cells.Where(x => x.Start < tableRow.Start).Sum(x => GetHeight(x))/(float)totalHeight;
        double heightOfRow = GetHeight(tableRow) / (float)totalHeight;

        // Compute width and horizontal offset of item of interest
        var definitions = _formatting.Where(x => x.FormattingType == ApiTextFormatting.FormattingTypeEnum.TableCell && x.Start >= tableRow.Start && x.End <= tableRow.End).ToArray();

        double totalWidth = definitions.Sum(x => GetWidth(x));

        // Cells of the row are handled the same way to give left and width as fractions of the row
        // width.
        double leftCell = definitions.Where(x => x.Start < tableCell.Start).Sum(x => GetWidth(x)) / (float)totalWidth;
        double widthOfCell = GetWidth(tableCell) / (float)totalWidth;

        var bounds = new RectangleF((float)leftCell, (float)topOfRow, 
          (float)widthOfCell, (float)heightOfRow);

        // Without cell bounds the code skips the within-cell step and returns the whole-area
        // rectangle, not the cell bounds.
        if (tableCell.Start.HasValue && tableCell.End.HasValue)
        {
          // Compute offset within the cell
          var cellLength = tableCell.End - tableCell.Start + 1 ?? 0;
          var withinCell = start - tableCell.Start ?? 0;

          // End is inclusive: a cell from 100 to 119 has length 20. Start 105 and end 110 give
          // offset 0.25 and width 0.25, so a cell at left 0.5 with width 0.4 yields left 0.6 and
          // width 0.1.
          if (cellLength > 0)
          {
            var offsetHorOfText = (float) withinCell / (float)cellLength;
            var widthOfText = (float)(end - start) / (float)cellLength;

            return new RectangleF(bounds.Left + offsetHorOfText * bounds.Width,
              bounds.Top,
              bounds.Width * widthOfText, bounds.Height);
          }
        }
      }

      // The full unit rectangle stands for the whole object.
      return new RectangleF(0, 0, 1, 1);
    }

    private double GetHeight(ApiTextFormatting self)
    {
      // Lookup uses the dictionary key equality of the formatting object passed to AddFormatting.
      if (_extraFormatting.TryGetValue(self, out var extraData))
      {
        return extraData.Height;
      }

      return 0;
    }

    private double GetWidth(ApiTextFormatting self)
    {
      if (_extraFormatting.TryGetValue(self, out var extraData))
      {
        return extraData.Width;
      }

      return 0;
    }

    private WordRange GetRange(PositionMapItem startpos, Color color, bool resetStart, 
      string originalText, bool hideProofing, RangeUnderlineStyle underlineStyle = RangeUnderlineStyle.WavyDoubleLine)
    {
      // Works on a duplicate so that moving the highlight leaves the stored paragraph range
      // unchanged.
      if (startpos.WithinRange != null)
      {
        // Copy the range
        var rangeCopy = startpos.WithinRange.Duplicate("tpm");

        // Reset it to the point we specify
        if (resetStart)
        {
          // Collapsing at the paragraph start lets the caller move by CharactersFromStart relative
          // to that point.
          rangeCopy.Start = startpos.StartOfWithinRange;
          rangeCopy.End = startpos.StartOfWithinRange;
        }

        var r = new WordOverlayHighlight(rangeCopy, color, false, originalText, 
          hideProofing, underlineStyle, RangeBackgroundStyle.Pattern);
        return r;
      }

      // A position with no paragraph range yields no highlight.
      return null;
    }

    public void StoreParagraphStart(int positionInString, int positionInDoc, string paraNumber,
      int listLevelNumber, ParagraphType paragraphType, 
      ManagedRange parent)
    {
      // Entries must arrive in ascending order, because both position lookups scan this list in
      // order; the map later disposes the given range.
      _positions.Add(new PositionMap(positionInString, positionInDoc, paraNumber, paragraphType, listLevelNumber, parent));
    }

    public void StoreFieldStart(int positionInString, int positionInDoc, int length)
    {
      // Records where a field sits in the string and the document, and its length.
      _fieldPositions.Add(new FieldPositionMap(positionInString, positionInDoc, length));
    }

    public List<int> GetTableRanges()
    {
      // String positions of paragraphs marked as tables.
      return _positions.Where(x => x.ParaType == ParagraphType.Table).Select(x => x.PositionInString).ToList();
    }

    public int MapDocPositionToStringPosition(int position,PRITENOTextObjectModel.IDocument doc)
    {
      // Inverse mapping: takes the last paragraph starting at or before the document position and
      // adds the length of the document text between them. A paragraph at string 50 and doc 180
      // with 12 characters up to doc 192 gives 62.
      var pos = _positions.LastOrDefault(x => x.PositionInDoc <= position);

      if (pos != null)
      {
        int len;
        // The cast works only with ManagedDocument; any other IDocument throws
        // InvalidCastException here.
        using (var range = ((ManagedDocument) doc).Range(pos.PositionInDoc, 
          position))
        {
          len = range.Text?.Length ?? 0;
        }

        return pos.PositionInString + len;
      }

      // Positions before every stored paragraph are returned unchanged.
      return position;
    }

    public ApiTextFormatting[] GetFormatting()
    {
      // Returns a new sorted array, so callers cannot reorder the stored list; null starts sort
      // first.
      return new List<ApiTextFormatting>(this._formatting).OrderBy(x => x.Start).ThenBy(x => x.End).ToArray();
    }

    public void AddFormatting(ApiTextFormatting textFormatting, TextFormattingExtraData extraData = null)
    {
      // Adding the same entry again replaces its size data.
      _formatting.Add(textFormatting);
      if(extraData!=null)
        _extraFormatting[textFormatting] = extraData;
    }

    public void Dispose()
    {
      // Releases every paragraph range held by the map; the lists themselves are not cleared.
      foreach (var positionMap in _positions)
      {
        positionMap?.Parent?.Dispose();
      }
    }

    public ApiLanguageEnum? PredominantLanguage { get; internal set; }

    public bool HasOtherLanguageText { get; internal set; }



  }
}
