/*
 * Virtual document variant for IA2 blocks that adds lookup by paragraph id, cache invalidation
 * across all blocks, and an extra dead-block test. Both lookups lock the shared Blocks collection,
 * and the id search assumes every block in it is an IA2DocumentBlock.
 */
using System.Linq;
using AutomationCommon;

namespace MelmeFen.Realtime {
    // A virtual document for containing a subset of paragraphs in a document
    internal class IA2VirtualDocument : VirtualDocument {
        public IA2VirtualDocument(bool canGetEndpoints) : base(canGetEndpoints) {
        }

        public IA2DocumentBlock GetBlockById(int id)
        {
            lock (Blocks)
            {
                // The cast throws if a block of another type is present; the first match wins, so
                // if two blocks share an id the earlier one in collection order is returned.
                return Blocks.Cast<IA2DocumentBlock>().FirstOrDefault(x => x.Id == id);
            }
        }

        public void OnTextChanged() {
            lock (Blocks) {
                foreach (var block in Blocks.OfType<IA2DocumentBlock>()) {
                    // Runs on every document text change, so each block rereads its paragraph the
                    // next time its text is needed.
                    block.InvalidateCache();
                }
            }
        }

        protected override bool IsBlockDead(IDocumentBlock block)
        {
            if (base.IsBlockDead(block))
                return true;
            var ia2Block = (IA2DocumentBlock)block;
            // A block also counts as dead when its paragraph is no longer alive.
            return !ia2Block.IsAlive;
        }
    }
}
