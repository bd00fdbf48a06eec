/*
 * A non-focusable control that loads SVG markup for a report id from an embedded application
 * resource and exposes it as the read-only SvgContents. Every ReportId change reruns
 * UpdateSvgContents. A non-empty id is mapped to a file name, then read as text from the pack URI.
 * A null or empty id clears the contents.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace PRITENO.UI
{
	public class ReportIcon : Control
	{
		/// <summary>
		/// There is no default value, so ReportId starts as null and SvgContents starts empty.
		/// </summary>
		public static readonly DependencyProperty ReportIdProperty =
			DependencyProperty.Register("ReportId", typeof(string), typeof(ReportIcon), new PropertyMetadata(OnReportIdChanged));

		private static readonly DependencyPropertyKey SvgContentsPropertyKey =
			DependencyProperty.RegisterReadOnly("SvgContents", typeof(string), typeof(ReportIcon), null);

		public static readonly DependencyProperty SvgContentsProperty = SvgContentsPropertyKey.DependencyProperty;
		

		static ReportIcon()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(ReportIcon), new FrameworkPropertyMetadata(typeof(ReportIcon)));
			FocusableProperty.OverrideMetadata(typeof(ReportIcon), new FrameworkPropertyMetadata(false));
		}

		public string ReportId
		{
			get { return (string)GetValue(ReportIdProperty); }
			set { SetValue(ReportIdProperty, value); }
		}

		private static void OnReportIdChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((ReportIcon)d).OnReportIdChanged();
		}

		private void OnReportIdChanged()
		{
			UpdateSvgContents();
		}

		public string SvgContents
		{
			get { return (string)GetValue(SvgContentsProperty); }
			private set { SetValue(SvgContentsPropertyKey, value); }
		}

		private void UpdateSvgContents()
		{
			var reportId = ReportId;
			if(!string.IsNullOrEmpty(reportId))
			{
				SvgContents = GetSvg(GetFileName(reportId));
			}
			else
			{
				// Clearing through the key returns SvgContents to its default, null.
				ClearValue(SvgContentsPropertyKey);
			}
		}

		private static string GetFileName(string reportId)
		{
			// Three ids use differently named files; for example, "realtime" loads "grammar.svg".
			// Any other id is used unchanged as the file name.
			switch(reportId)
			{
				case "readability": return "preadability";
				case "realtime": return "grammar";
				case "fstyle": return "passive";
				default: return reportId;
			}
		}

		private static string GetSvg(string fileName)
		{
			try
			{
				// The resource is looked up under Assets/Reports in the referenced assembly as
				// "<fileName>.svg".
				var uri = new Uri("pack://application:,,,/Priteno.Core;component/Assets/Reports/" + fileName + ".svg");
				var resourceInfo = Application.GetResourceStream(uri);
				using(var stream = resourceInfo.Stream)
				{
					using(var reader = new StreamReader(stream))
					{
						return reader.ReadToEnd();
					}
				}
			}
			catch
			{

			}

			// Any failure inside the try, such as a missing resource or a read error, ends here
			// with null, so SvgContents becomes null rather than throwing.
			return null;
		}
	}
}
