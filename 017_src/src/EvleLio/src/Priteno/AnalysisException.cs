/*
 * Exception whose message is the result string passed in.
 */
using System;

namespace EvleLio.Priteno
{
    public class AnalysisException : Exception
    {
        public AnalysisException(string result) : base(result)
        {
        }
    }
}
