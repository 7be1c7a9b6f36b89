/*
 * Caches call targets under an int hash. An entry holds either one shared target or, for targets
 * whose e flag is set, one target per declaring type. Every 501 stores an eviction pass runs
 * first. It removes entries sampled in the previous pass that got no hits since then, and ages the
 * others. It then samples up to a fifth of the entries, at most 1000, for the next pass.
 */
using System.Collections.Generic;
using System.Reflection;
using System;

/// <summary>
/// The wrapper class for cached call targets
/// </summary>
internal sealed class MethodCallCache
{
    int cc;
    Dictionary<int, CacheEntry> cg;
    List<CacheEntry> lc;

    public MethodCallCache()
    {
        cg = new Dictionary<int, CacheEntry>();
    }

    /// <summary>
    /// Gets the cached call target for a given method, or null if there is none.
    /// </summary>
    public CallTarget Lookup(int hash, MethodBase m)
    {
        if (!cg.TryGetValue(hash, out var i))
        {
            return null;
        }

        // A single shared target takes precedence over any per-type targets.
        if (i.Target != null)
        {
            i.Hits += 1;
            return i.Target;
        }

        if (i.IsFlagged && i.TargetsByType.TryGetValue(m.DeclaringType, out var c))
        {
            i.Hits += 1;
            return c;
        }

        return null;
    }

    /// <summary>
    /// Adds given call target to the cache
    /// </summary>
    public void Store(int hash, MethodBase m, CallTarget dynamicActivator)
    {
        // The counter reaches 501 on the 501st store, which runs eviction and resets to 0.
        cc++; if (cc > 500) { cc = 0; Evict(); }

        if (!cg.TryGetValue(hash, out var i))
        {
            cg.Add(hash, i = new CacheEntry(hash));
        }

        if (!dynamicActivator.e)
        {
            i.Target = dynamicActivator;
            return;
        }

        i.IsFlagged = true;

        if (i.TargetsByType == null)
            i.TargetsByType = new Dictionary<System.Type, CallTarget>();
        // Dictionary.Add throws if a target is stored twice for the same declaring type.
        i.TargetsByType.Add(m.DeclaringType, dynamicActivator);
    }

    void Evict()
    {
        int b = cg.Count;

        if (lc != null)
        {
            foreach (var i in lc)
            {
                // Age holds the Hits value recorded at sampling; if Hits is unchanged (say 7 then
                // and 7 now) the entry is removed.
                if (i.Hits == i.Age)
                {
                    cg.Remove(i.Key);
                }
                else
                {
                    i.Uses++;
                    // Age is reset to zero so the entry can be sampled again.
                    i.Age = 0;
                }
            }
        }

        // For example, 1234 entries gives 246.8, which Convert.ToInt32 rounds to 247.
        int k = System.Convert.ToInt32(b * 0.20);

        if (k > 1000) k = 1000;

        lc = new List<CacheEntry>(k);
        foreach (var i in cg.Values)
        {
            if (lc.Count >= k) break;
            // Entries that have survived more than three passes are no longer sampled.
            if (i.Uses > 3) continue;
            if (i.Age == 0)
            {
                i.Age = i.Hits;
                lc.Add(i);
            }
        }
    }

    #region nested

    private sealed class CacheEntry
    {
        public CacheEntry(int key) { this.Key = key; }
        internal int Key;
        internal long Hits, Age, Uses;
        internal CallTarget Target;

        internal bool IsFlagged;
        internal Dictionary<System.Type, CallTarget> TargetsByType;
    }

    #endregion nested
}
