/*
 * Range helpers that move one endpoint of an IA2Range to an endpoint of another range, shift the
 * start by a character count and test for a whole-document range.
 */
using ManagedIAccessible2;
using PRITENOTextObjectModel;
using System;

namespace IA2Text;

public static class Extensions
{
    /// <summary>
    /// Endpoints can only move within one text object: if the two endpoints belong to different
    /// objects it throws InvalidOperationException. After moving, the other endpoint is pushed
    /// along so the range never inverts. Example: r = [5,10), target end at 12, moving r's start
    /// gives [12,12).
    /// </summary>
    public static void MoveEndpointByRange(this IA2Range r, RangeEndpoint endpoint, IA2Range targetRange, RangeEndpoint targetEndPoint)
    {
        if (endpoint == RangeEndpoint.Start && targetEndPoint == RangeEndpoint.Start)
        {
            if (!r.StartObject.IsEqual(targetRange.StartObject))
            {
                throw new InvalidOperationException();
            }
            r.StartOffset = targetRange.StartOffset;
            if (r.EndOffset < r.StartOffset)
            {
                r.EndOffset = r.StartOffset;
            }
        }
        else if (endpoint == RangeEndpoint.Start && targetEndPoint == RangeEndpoint.End)
        {
            if (!r.StartObject.IsEqual(targetRange.EndObject))
            {
                throw new InvalidOperationException();
            }
            r.StartOffset = targetRange.EndOffset;
            if (r.EndOffset < r.StartOffset)
            {
                r.EndOffset = r.StartOffset;
            }
        }
        else if (endpoint == RangeEndpoint.End && targetEndPoint == RangeEndpoint.Start)
        {
            if (!r.EndObject.IsEqual(targetRange.StartObject))
            {
                throw new InvalidOperationException();
            }
            r.EndOffset = targetRange.StartOffset;
            if (r.StartOffset > r.EndOffset)
            {
                r.StartOffset = r.EndOffset;
            }
        }
        else if (endpoint == RangeEndpoint.End && targetEndPoint == RangeEndpoint.End)
        {
            if (!r.EndObject.IsEqual(targetRange.EndObject))
            {
                throw new InvalidOperationException();
            }
            r.EndOffset = targetRange.EndOffset;
            if (r.StartOffset > r.EndOffset)
            {
                r.StartOffset = r.EndOffset;
            }
        }
        else
        {
            // Reached only for RangeEndpoint values other than Start and End.
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// The new start is clamped to 0..NCharacters; for example, start 3 with count -5 gives 0. The
    /// end offset is not adjusted.
    /// </summary>
    public static void MoveStart(this IA2Range r, int count)
    {
        if (count > 0)
        {
            r.StartOffset = Math.Min(r.StartOffset + count, r.StartObject.NCharacters);
        }
        else if (count < 0)
        {
            r.StartOffset = Math.Max(r.StartOffset + count, 0);
        }
    }

    public static bool IsDocumentRange(this IA2Range r) => r is DocumentRange;
}
