using System;
using System.Drawing;

namespace PRITENO.UI
{
	/// <summary>
	/// The "luminosity" blend mode of the W3C compositing spec: the hue and saturation of the backdrop with the
	/// luminosity of the source, laid over the backdrop with the source's opacity.
	/// </summary>
	public static class LuminosityBlender
	{
		public static Color BlendLuminosity(Color backdrop, Color source)
		{
			double[] cb = { backdrop.R / 255.0, backdrop.G / 255.0, backdrop.B / 255.0 };
			double[] cs = { source.R / 255.0, source.G / 255.0, source.B / 255.0 };
			double[] blended = SetLum(cb, Lum(cs));
			double alpha = source.A / 255.0;

			return Color.FromArgb(
				backdrop.A,
				ToByte(cb[0] + (blended[0] - cb[0]) * alpha),
				ToByte(cb[1] + (blended[1] - cb[1]) * alpha),
				ToByte(cb[2] + (blended[2] - cb[2]) * alpha));
		}

		private static double Lum(double[] c)
		{
			return 0.3 * c[0] + 0.59 * c[1] + 0.11 * c[2];
		}

		private static double[] SetLum(double[] c, double l)
		{
			double d = l - Lum(c);
			double[] r = { c[0] + d, c[1] + d, c[2] + d };

			// ClipColor: bring the channels back into [0, 1] keeping the luminosity.
			double lum = Lum(r);
			double min = Math.Min(r[0], Math.Min(r[1], r[2]));
			double max = Math.Max(r[0], Math.Max(r[1], r[2]));
			for(int i = 0; i < 3; i++)
			{
				if(min < 0)
				{
					r[i] = lum + (r[i] - lum) * lum / (lum - min);
				}
				else if(max > 1)
				{
					r[i] = lum + (r[i] - lum) * (1 - lum) / (max - lum);
				}
			}
			return r;
		}

		private static int ToByte(double value)
		{
			return (int)Math.Round(Math.Max(0, Math.Min(1, value)) * 255);
		}
	}
}
