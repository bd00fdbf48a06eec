/*
 * A Word document model that finds blocks by start position or by ParaID, locking Blocks while it
 * searches, and that treats disposed blocks as dead.
 */
using MelmeFen.Realtime;

namespace MelmeFen.Office.Realtime
{
    internal class WordVirtualDocument : VirtualDocument
    {
        public WordVirtualDocument() : base(true)
        {
        }

        /// <summary>
        /// First tries blocks whose recorded start equals rangeStart and confirms the match with a
        /// live read. Failing that, it scans every block by live start, which also refreshes each
        /// visited block's cached start. Returns null when nothing matches.
        /// </summary>
        public IDocumentBlock GetBlockAtPosition(int rangeStart)
        {
            lock (Blocks)
            {
                // favour cached start value - strange to compare existing block's current start to input rangeStart
                var block = (WordDocumentBlock)Blocks.Find(x => ((WordDocumentBlock)x).TryGetCachedStart(out int cachedStart) && cachedStart == rangeStart);
                if (block == null || block.GetStart() != rangeStart)
                {
                    block = (WordDocumentBlock)Blocks.Find(x => ((WordDocumentBlock)x).GetStart() == rangeStart);
                }

                return block;
            }
        }

        public WordDocumentBlock GetBlockByParaID(int paraID)
        {
            lock (Blocks)
            {
                // A block whose ParaID read failed has -1 cached, so a search for -1 matches such
                // blocks.
                return (WordDocumentBlock)Blocks.Find(x => ((WordDocumentBlock)x).CachedParaID == paraID);
            }
        }

        protected override bool IsBlockDead(IDocumentBlock block) => block.IsDisposed;
    }
}
