/*
 * Cuts a correction context down to the sentence that holds the tag. The block text is read on the
 * tag's text task runner and tokenized in the background. It is then trimmed to one sentence span,
 * with the tag positions shifted to match. Any exception leaves the context as it was filled so
 * far.
 */
using GalaSoft.MvvmLight.Ioc;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace MelmeFen
{
    class CorrectionContextExtractor : CorrectionContextExtractorBase
    {
        protected override async Task ResolveAsync(CorrectionContext correctionContext, MelmeFen.ViewModels.Tags.DocTagViewModel tag)
        {
            try
            {
                await Utils.ThreadSwitcher.SwitchTo(tag.TextTaskRunner);

                correctionContext.Text = await tag.Block.GetCurrentTextAsync();

                await Utils.ThreadSwitcher.ResumeBackground();

                correctionContext.StartPos = tag.StartPos;
                correctionContext.EndPos = tag.EndPos;

                var tokenizationResult = await SimpleIoc.Default.GetInstanceWithoutCaching<TelroRia.SDK.Api.ITokenizeApi>().TokenizePostAsync(correctionContext.Text);

                var sentencePositions = tokenizationResult
                                    .Where(token => token.PotentialPos != null && token.PotentialPos.Contains("SENT_END"))
                                    .Where(token => token.End.HasValue)
                                    .Select(token => token.End.Value)
                                    .ToList();

                // With no sentence ends, the full text and the original positions are kept.
                if (sentencePositions.Count == 0)
                    return;

                int i = 0;
                (int Item1, int Item2) currentPos = (0, 0);

                // The -1 sentinel makes the first span start at 0.
                sentencePositions.Insert(0, -1);

                // For example, ends [2, 12] become [-1, 2, 12]; with EndPos 8 the loop yields (0,
                // 3), then (3, 13), and stops at 12.
                while (sentencePositions[i] < (correctionContext.EndPos - 1))
                {
                    currentPos = (sentencePositions[i] + 1, sentencePositions[++i] + 1);
                }

                var extract = correctionContext.Text.Substring(currentPos.Item1, currentPos.Item2 - currentPos.Item1).TrimStart();

                // Counts the whitespace removed by TrimStart so the positions stay aligned with
                // the trimmed text.
                var leadingCharsCount = currentPos.Item2 - currentPos.Item1 - extract.Length;

                correctionContext.Text = extract;
                correctionContext.StartPos -= (currentPos.Item1 + leadingCharsCount);
                correctionContext.EndPos -= (currentPos.Item1 + leadingCharsCount);
            }

            catch (Exception)
            {
            }
        }
    }
}
