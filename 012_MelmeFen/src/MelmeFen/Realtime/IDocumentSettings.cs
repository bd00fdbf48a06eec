/*
 * Per-document writing style and optional document type, with a Changed event.
 */
using System;
using MelmeFen.Realtime.ApiClasses;

namespace MelmeFen.Realtime
{
    public interface IDocumentSettings
    {
        event EventHandler Changed;

        ApiStyleEnum WritingStyle { get; }
        long? DocumentType { get; }
    }
}
