/*
 * Caches delegates per integer key: either one delegate shared by the key or, when a value's e
 * flag is set, one per declaring type of the method. Lookup counts hits on each entry, and every
 * 501st Store runs an eviction pass. That pass removes the entries chosen last time whose hit
 * count has not moved since, then picks up to 20% of entries (at most 1000) as new candidates and
 * records their current hits.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

internal sealed class MethodCallCache {
    private int callCount;
	private Dictionary<int, MethodCallCache.CacheEntry> entries;
    private List<MethodCallCache.CacheEntry> candidates;

	public MethodCallCache() {
		this.entries = new Dictionary<int, MethodCallCache.CacheEntry>();
	}

	public CachedDelegate Lookup(int key, MethodBase method) {
        if (this.entries.TryGetValue(key, out var entry)) {
            // A shared delegate takes precedence over any per-type values.
            if (entry.commonDelegate != null) { entry.hits++; return entry.commonDelegate; }
            // isLoaded is set only once a per-type value has been stored for this key.
            if (!entry.isLoaded) return null;
            if (entry.valuesByType.TryGetValue(method.DeclaringType, out var value)) { entry.hits++; return value; }
        }
        return null;
    }

    public void Store(int key, MethodBase method, CachedDelegate value) {
        this.callCount++;
        // The counter resets to zero, so eviction runs again after another 501 stores.
        if (this.callCount > 500) { this.callCount = 0; this.EvictStaleEntries(); }
		if (!this.entries.TryGetValue(key, out var entry)) this.entries.Add(key, entry = new MethodCallCache.CacheEntry(key));
        // When e is false the value replaces the shared delegate; otherwise it is added for the
        // declaring type, and Dictionary.Add throws if that type is already stored for this key.
        if (!value.e) entry.commonDelegate = value;
        else {
            entry.isLoaded = true;
            bool f = entry.valuesByType == null;
            if (f) entry.valuesByType = new Dictionary<Type, CachedDelegate>();
            entry.valuesByType.Add(method.DeclaringType, value);
        }
    }

    private void EvictStaleEntries() {
        int number = this.entries.Count;
		if (this.candidates != null) {
			using (var enumerator = this.candidates.GetEnumerator()) {
				while (enumerator.MoveNext()) {
					var candidate = enumerator.Current;
					// Example: snapshot 7 and hits still 7 means no hits since the last pass, so
					// the entry is removed; with hits at 9 it is kept, its staleness rises and its
					// snapshot is cleared.
					var flag = candidate.hits == candidate.lastAccess;
					if (flag) this.entries.Remove(candidate.key);
					else { candidate.staleness = candidate.staleness + 1; candidate.lastAccess = 0L; continue; }
				}
			}
		}
		// Example: 3000 entries give 600 candidates; 10000 give 2000, which is capped to 1000.
		int num2 = Convert.ToInt32((number * 20d) / 100);
		if (num2 > 1000) num2 = 1000;
		this.candidates = new List<MethodCallCache.CacheEntry>(num2);
		foreach (var entry in this.entries.Values) {
            if (this.candidates.Count >= num2) break;
			// An entry that has survived four or more passes as a candidate is never chosen again,
			// so it stays cached.
			if (entry.staleness > 3) continue;
            if (entry.lastAccess != 0) continue;
			entry.lastAccess = entry.hits; this.candidates.Add(entry);
		}
	}

	/// <summary>
	/// hits counts Lookup successes, lastAccess holds the hit snapshot taken when the entry was
	/// chosen as a candidate, and staleness counts the passes it survived.
	/// </summary>
	private sealed class CacheEntry {
		internal int key;
		internal long hits;
		internal long lastAccess;
		internal long staleness;
		internal CachedDelegate commonDelegate;
		internal bool isLoaded;
		internal Dictionary<Type, CachedDelegate> valuesByType;

        public CacheEntry(int key) => this.key = key;
	}
}
