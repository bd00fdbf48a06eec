/*
 * Plain value holders for a worksheet cell position, and for an embedded file's names, worksheet
 * and cell span.
 */
using System;

namespace MelmeFen.TextPositionMaps
{
    class CellCoordinates
    {
        /// <param name="coord">expected to be a string of the form RnnnnCnnn, e.g. R1C1, R6C12, R127C1931</param>
        public CellCoordinates(string coord)
        {
            // Splitting on 'C' yields the row part with its leading R and the column digits. For
            // example, "R6C12" becomes "R6" and "12", giving Row 6 and Col 12.
            var c = coord.Split('C');
            // Substring(1) drops the leading R, and Convert.ToInt32 throws on text that is not a
            // number.
            Row = Convert.ToInt32(c[0].Substring(1));
            Col = Convert.ToInt32(c[1]);
        }

        public int Row
        {
            get;
            set;
        }

        public int Col
        {
            get;
            set;
        }
    }

    class EmbedInfo
    {
        public string OriginalFileName
        {
            get;
            set;
        }

        public string FileName
        {
            get;
            set;
        }

        public string Worksheet
        {
            get;
            set;
        }

        public CellCoordinates From
        {
            get;
            set;
        }

        public CellCoordinates To
        {
            get;
            set;
        }
    }

}
