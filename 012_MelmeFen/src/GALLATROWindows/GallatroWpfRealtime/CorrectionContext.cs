/*
 * Mutable holder pairing a flagged error and its correction with surrounding text and start and
 * end positions.
 */
namespace MelmeFen
{
    public class CorrectionContext
    {
        public string Text { get; set; }
        public int StartPos { get; set; }
        public int EndPos { get; set; }
        public string Error { get; set; }
        public string Correction { get; set; }


    }
}
