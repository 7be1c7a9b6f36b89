/*
 * Caches CompiledCall values under integer IDs, either one shared result per ID or, when the
 * call's e flag is false, one per declaring type. Get bumps an entry's hit stamp on each hit.
 * Every 501st Add first runs Prune, which evicts entries whose stamp did not move since the
 * previous Prune chose them.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

internal sealed class MethodCache
{
    private sealed class CacheEntry
    {
        internal int key;
        internal long stamp;
        /// <summary>
        /// Snapshot of stamp taken when Prune picks this entry; Prune picks only entries whose
        /// window is zero.
        /// </summary>
        internal long window;
        /// <summary>
        /// Counts the Prunes this entry survived as a candidate; above 3 it is never picked again.
        /// </summary>
        internal long misses;

        internal CompiledCall result;

        internal bool IsResolved;

        internal Dictionary<Type, CompiledCall> resultsByDeclaringType;

        public CacheEntry(int key)
        {
            this.key = key;
        }
    }

    private int addCount;

    private Dictionary<int, CacheEntry> entries;
    private List<CacheEntry> candidates;

    public MethodCache()
    {
        entries = new Dictionary<int, CacheEntry>();
    }

    public CompiledCall Get(int cacheIDNum, MethodBase method)
    {
        CacheEntry cacheIDObj;
        if (entries.TryGetValue(cacheIDNum, out cacheIDObj))
        {
            if (cacheIDObj.result != null)
            {
                cacheIDObj.stamp++;
                return cacheIDObj.result;
            }
            if (cacheIDObj.IsResolved)
            {
                CompiledCall cacheElem;
                // Only reached for IDs stored with e false; an ID cached only for other declaring
                // types gives null.
                if (cacheIDObj.resultsByDeclaringType.TryGetValue(method.DeclaringType, out cacheElem))
                {
                    cacheIDObj.stamp++;
                    return cacheElem;
                }
            }
        }
        return null;
    }
    public void Add(int cacheIDNum, MethodBase method, CompiledCall cacheElem)
    {
        addCount++;
        // The counter must reach 501 before pruning, then restarts from zero; pruning runs before
        // this add.
        if (addCount > 500)
        {
            addCount = 0;
            Prune();
        }

        CacheEntry cacheIDObj;
        if (!entries.TryGetValue(cacheIDNum, out cacheIDObj))
        {
            cacheIDObj = new CacheEntry(cacheIDNum);
            entries.Add(cacheIDNum, cacheIDObj);
        }

        if (cacheElem.e)
        {
            cacheIDObj.result = cacheElem;
        }
        else
        {
            cacheIDObj.IsResolved = true;
            if (cacheIDObj.resultsByDeclaringType == null)
                cacheIDObj.resultsByDeclaringType = new Dictionary<Type, CompiledCall>();
            // Dictionary.Add throws if this declaring type is already cached under the ID.
            cacheIDObj.resultsByDeclaringType.Add(method.DeclaringType, cacheElem);
        }
    }

    private void Prune()
    {
        int cacheCount = entries.Count;

        // Remove the candidates for removal from the cache.
        if (candidates != null)
        {
            foreach (CacheEntry cacheId in candidates)
            {
                // No Get hit since the last Prune picked it, so it is evicted.
                bool isCacheCountEqualSinceRetrieved = cacheId.stamp == cacheId.window;
                if (isCacheCountEqualSinceRetrieved)
                {
                    entries.Remove(cacheId.key);
                }
                else
                {
                    cacheId.misses = cacheId.misses + 1;
                    cacheId.window = 0;
                }
            }
        }

        // Sample a fifth of the entries counted before eviction, capped at 1000; e.g. 2,000
        // entries give 400, 7 give 1.
        int candidateCount = Convert.ToInt32(cacheCount * 20d / 100d);
        if (candidateCount > 1000)
            candidateCount = 1000;

        candidates = new List<CacheEntry>(candidateCount);

        // Determine candidates for removal.
        foreach (var cacheIDObj in entries.Values)
        {
            bool isHeapFull = candidates.Count >= candidateCount;
            if (isHeapFull)
                break;
            bool isExempt = cacheIDObj.misses > 3;
            if (!isExempt && cacheIDObj.window == 0)
            {
                cacheIDObj.window = cacheIDObj.stamp;
                candidates.Add(cacheIDObj);
            }
        }

    }

}
