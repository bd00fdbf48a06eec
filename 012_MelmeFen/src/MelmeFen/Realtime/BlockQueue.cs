/*
 * Priority queue of document blocks where a lower numeric BlockPriority is dequeued first. Both
 * single and chunked dequeues stop at a cutoff priority, so blocks whose value exceeds it stay
 * queued. Chunk size is counted in characters, estimated per block by GetBlockLength.
 */
using System.Collections.Generic;
using System.Linq;
using MelmeFen.Utils;
using Priority_Queue;

namespace MelmeFen.Realtime
{
    internal class BlockQueue : SimplePriorityQueue<IDocumentBlock, BlockPriority>
    {
        public BlockQueue() : base(ComparePriorities)
        {   
        }

        public bool IsEmpty => Count == 0;

        public bool TryDequeue(BlockPriority lowestPriority, out IDocumentBlock item, out BlockPriority priority)
        {
            // The head is peeked first so that a block whose value exceeds the cutoff stays
            // queued; Dequeue then removes that same head.
            if (TryFirst(out var first) && TryGetPriority(first, out var firstPriority) && firstPriority <= lowestPriority)
            {
                Dequeue();
                item = first;
                priority = firstPriority;
                return true;
            }
            item = null;
            priority = BlockPriority.Normal;
            return false;
        }

        public bool TryDequeueChunk(int maxTotalLength, out IDocumentBlock[] blocks)
        {
            return TryDequeueChunk(maxTotalLength, BlockPriority.Low, out blocks);
        }

        public bool TryDequeueChunk(int maxTotalLength, BlockPriority lowestPriority, out IDocumentBlock[] blocks)
        {
            // number of characters we want to include in the chunk
            // First N blocks will make sum of all their lengths >= maxTotalLength
            // If N blocks would have length more than maxTotalLength we will take all of them anyway
            List<IDocumentBlock> result = null;

            int chunkLength = 0;
            do
            {
                if (!this.TryPeek(out var candidate, out var candidatePriority) || candidatePriority > lowestPriority)
                {
                    break;
                }

                Dequeue();

                if (result == null)
                    result = new List<IDocumentBlock>();
                result.Add(candidate);
                var blockLength = GetBlockLength(candidate);
                chunkLength += blockLength;
            } while (chunkLength <= maxTotalLength);
            
            // Stays null when nothing was dequeued, so the method then returns false.
            blocks = result?.ToArray();

            return blocks != null;
        }
        
        /// <summary>
        /// Tries the last checked length, then the span between the block's endpoints, and
        /// otherwise uses 500; exceptions also give 500. Every result is therefore positive, so the
        /// chunk loop always advances.
        /// </summary>
        private int GetBlockLength(IDocumentBlock block)
        {
            try
            {
                var lastCheckLength = block.LastCheckLength;
                if (lastCheckLength > 0)
                    return lastCheckLength;

                block.GetEndpoints(out var start, out var end);
                if (end > start)
                    return end - start;
            }
            catch 
            {
            }

            // return a 'guesstimate'  - average length is approx 250 but could be higher
            return 500;
        }
        
        private static int ComparePriorities(BlockPriority x, BlockPriority y)
        {
            return (int) x - (int) y;
        }
    }

}
