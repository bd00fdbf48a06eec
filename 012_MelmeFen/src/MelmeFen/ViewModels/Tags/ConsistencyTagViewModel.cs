/*
 * Wraps an example replacement for display. It exposes the model's sentence and replacement span,
 * cuts the original text of that span out of the sentence, and builds WPF inlines that show the
 * sentence with the span on a danger-coloured, struck-through run. The inlines are built on first
 * access and cached. A command records a telemetry event when the example is clicked.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

using GalaSoft.MvvmLight.Command;

using log4net;

using CalnoVex;

using MelmeFen.Office;
using MelmeFen.Realtime;
using MelmeFen.Realtime.ApiClasses;
using MelmeFen.Utils;

using TelroRia;
using TelroRia.SDK.Api;
using TelroRia.SDK.Model;


namespace MelmeFen.ViewModels.Tags
{
    public class ExampleReplacementViewModel : GalaSoft.MvvmLight.ObservableObject
    {
        private readonly ExampleReplacement _model;

        public ExampleReplacementViewModel(ExampleReplacement model)
        {
            _model = model ?? throw new ArgumentNullException(nameof(model));
            // Substring takes a length, so EndIndex - StartIndex is the span length; in "We are
            // going now", start 7 and end 12 give "going". A span outside the sentence, or one
            // that ends before it starts, throws here.
            Original = _model.ExampleSentence.Substring(StartIndex, EndIndex - StartIndex);
            ExampleCommand = new RelayCommand(ExampleCommand_Execute);
        }

        public string ExampleSentence => _model.ExampleSentence;
        public string Group => _model.Group;
        public int StartIndex => _model.StartIndex;
        public int EndIndex => _model.EndIndex;
        public string Replacement => _model.Replacement;
        public string Original { get; }

        /// <summary>
        /// Highlight replacement in the example sentence element into runs.
        /// </summary>
        private ObservableCollection<Inline> _exampleSentenceInlines;

        /// <summary>
        /// Example sentence inlines, returning all inlines for example sentence with
        /// replacement in the proper format inside.
        /// </summary>
        public ObservableCollection<Inline> ExampleSentenceInlines => _exampleSentenceInlines ??
                                                                      (_exampleSentenceInlines =
                                                                          new ObservableCollection<Inline>(CreateInlines()));

        public ICommand ExampleCommand { get; }

        /// <summary>
        /// Create <see cref="Inline"/> from the example sentence.
        /// For the replacement part in the sentence, do the red background and strike-through
        /// </summary>
        private List<Inline> CreateInlines()
        {
            var results = new List<Inline>();
            var sentence = ExampleSentence;
            var replaceStartIndex = StartIndex;
            var replaceEndIndex = EndIndex;
            var replaceLength = replaceEndIndex - replaceStartIndex;

            // Text before the span becomes a plain run; a span that starts at 0 adds nothing here.
            if (replaceStartIndex > 0)
            {
                results.Add(new Run(sentence.Substring(0, replaceStartIndex)));
            }

            // The span run is added only when start lies inside the sentence and end does not pass
            // its length, which keeps Substring in range.
            if (replaceStartIndex < sentence.Length && replaceEndIndex <= sentence.Length)
            {
                var replacementRun = new Run(sentence.Substring(replaceStartIndex, replaceLength));
                // SetResourceReference keeps the background tied to the resource key, so it
                // follows later changes to that resource; the pen brush below is looked up once
                // with FindResource, which throws if the key is missing.
                replacementRun.SetResourceReference(TextElement.BackgroundProperty, "background-fill-danger");

                var decoration = new TextDecoration
                {
                    Pen = new Pen(
                        (Brush)Application.Current.FindResource("background-fill-danger-strong"),
                        2),
                    PenOffset = 1.0
                };
                replacementRun.TextDecorations.Add(decoration);
                results.Add(replacementRun);
            }

            // This is the tail after the span: for "We are going now" with span 7..12, the tail is
            // " now".
            if (replaceEndIndex < sentence.Length)
            {
                results.Add(new Run(sentence.Substring(replaceStartIndex + replaceLength)));
            }

            return results;
        }

        private void ExampleCommand_Execute()
        {
            AppInsights.TrackEvent(
                ProductMetricsType.Blob,
                "Premium Example Clicked",
                ProductMetricsLocation.PremiumFeatures);
        }
    }
}
