using System;

namespace EvleLio.SDK
{
    public static class SdkUtils
    {
        public static int ParseColorCode(string colorCode)
        {

            /**
             * Parse an incoming color code (rgb(R, G, B) or so) into RGB format (0xRRGGBB)
             */
            int red = 0;
            int green = 0;
            int blue = 0;

            int resultCode = 0;
            try
            {
                String code = colorCode + "";
                int start = 4;
                int end = code.IndexOf(',');
                if (0 > end) { return resultCode; } //This color code has no ","??
                int start2 = end; //position of 1st ","
                int end2 = code.LastIndexOf(',');
                if (0 > end2 || end == end2) { return resultCode; } //This color code has less or no "," (it should have exactly 2!)
                int start3 = end2; //position of last ","
                int end3 = code.LastIndexOf(')');
                String colorRed = code.Substring(start, end - start);
                String colorGreen = code.Substring(start2 + 1, end2 - start2 - 1);
                String colorBlue = code.Substring(start3 + 1, end3 - start3 - 1);
                red = Byte.Parse(colorRed.Trim());
                green = Byte.Parse(colorGreen.Trim());
                blue = Byte.Parse(colorBlue.Trim());
            }
            catch (Exception e) { e.GetType(); }

            resultCode = (red << 16) | (green << 8) | blue;

            return resultCode;
        }
    }
}
