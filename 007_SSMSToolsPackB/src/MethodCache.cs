/*
 * Caches CachedMethod results under an integer hash, holding either one shared result per key or
 * separate results per declaring type of the method looked up. Store counts insertions and every
 * 501st call runs PurgeCache, a two-pass eviction. Each purge first drops the entries sampled at
 * the previous purge that got no lookup hits since, then samples a fresh batch of lightly used
 * entries to judge at the next purge. Lookup hits bump the per-entry counter this comparison
 * reads.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

internal sealed class MethodCache
{
    // The raw data elements for the cache
    private sealed class CacheEntry
    {
        internal int key;                     // The hashcode of the value being cached
        internal long lastAccessTick;         // How often it has been found in the cache
        /// <summary>
        /// Snapshot of lastAccessTick taken when the entry is sampled; zero marks it as free to be
        /// sampled.
        /// </summary>
        internal long lastSeenTick;
        /// <summary>
        /// Purges survived while sampled; above 3 the entry is never sampled again, so it stays
        /// cached.
        /// </summary>
        internal long useCount;
        internal CachedMethod value;
        /// <summary>
        /// True once valuesByType holds at least one type-specific result.
        /// </summary>
        internal bool hasValue;
        internal Dictionary<Type, CachedMethod> valuesByType;

        public CacheEntry(int a)
        {
            key = a;
        }

    } // CacheEntry


    int cacheSize;
    Dictionary<int, CacheEntry> cache;               // The raw values
    List<CacheEntry> sortedCache;

    public MethodCache()
    {
        cache = new Dictionary<int, CacheEntry>();
    }


    public CachedMethod Lookup(int hashCode, MethodBase methodBase)
    {
        CacheEntry entry;

        bool found = cache.TryGetValue(hashCode, out entry);
        if (found == false)
        {
            return null;
        }
        // A shared result answers for every declaring type; only without one is the per-type table
        // used.
        if (entry.value != null)
        {
            entry.lastAccessTick++;
            return entry.value;
        }
        if (entry.hasValue == false)
        {
            return null;
        }
        CachedMethod clientSpecific;
        bool foundClient = entry.valuesByType.TryGetValue(methodBase.DeclaringType, out clientSpecific);
        if (foundClient == false)
            return null;
        entry.lastAccessTick++;
        return clientSpecific;
    }


    public void Store(int a, MethodBase methodBase, CachedMethod specific)
    {
        // The counter runs 1 to 501; the 501st store resets it and purges, so purges happen once
        // per 501 stores.
        cacheSize++;
        if (cacheSize > 500)
        {
            cacheSize = 0;
            PurgeCache();
        }
        CacheEntry e;
        bool found = cache.TryGetValue(a, out e);
        if (found == false)
        {
            e = new CacheEntry(a);
            cache.Add(a, e);
        }
        // A shared result replaces any earlier one; storing a second type-specific result for the
        // same type makes Dictionary.Add throw ArgumentException.
        if (specific.IsShared)
        {
            e.value = specific;
        }
        else
        {
            e.hasValue = true;
            if (e.valuesByType == null)
            {
                e.valuesByType = new Dictionary<Type, CachedMethod>();
            }
            e.valuesByType.Add(methodBase.DeclaringType, specific);
        }
    } //void Store


    private void PurgeCache()
    {
        int count = cache.Count;

        if (sortedCache != null)
        {
            foreach (CacheEntry x in sortedCache)
            {
                // No lookup hit since sampling, so the entry is evicted; a hit instead clears the
                // snapshot so it can be sampled again.
                if (x.lastAccessTick == x.lastSeenTick)
                {
                    cache.Remove(x.key);
                }
                else
                {
                    x.useCount++;
                    x.lastSeenTick = 0;
                }
            }
        }
        // Uses the count from before the removals. Example: 600 entries give 120 candidates, 7
        // give 1.4 rounded to 1, and above 5000 the cap of 1000 applies.
        int kickInCount = Convert.ToInt32(count * 20.0 / 100.0);
        if (kickInCount > 1000)
        {
            kickInCount = 1000;
        }
        sortedCache = new List<CacheEntry>(kickInCount);
        // Candidates are taken in dictionary enumeration order, not by age or use.
        foreach (CacheEntry e in cache.Values)
        {
            if (sortedCache.Count >= kickInCount)
            {
                break;
            }
            if (e.useCount <= 3)
            {
                if (e.lastSeenTick == 0)
                {
                    e.lastSeenTick = e.lastAccessTick;
                    sortedCache.Add(e);
                }
            }
        }
    }
} // class MethodCache
