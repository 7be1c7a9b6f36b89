/*
 * Finds classes assignable to ItemHandler or ISummaryBase in the assembly that defines
 * ExtensionHost, creates one instance of each in the constructor, and later groups the entries
 * they yield by store version. Summary providers see the whole list of stores and feed key -1,
 * while item handlers see one store at a time. A class matching both types gets two separate
 * instances.
 */
using System;
using System.Collections.Generic;

internal sealed class ProviderRegistry : ExtensionHost
{
	private List<ISummaryBase> summaryProviders = new List<ISummaryBase>();

	private List<ItemHandler> itemHandlers = new List<ItemHandler>();

	public ProviderRegistry()
	{
		foreach (Type type in typeof(ExtensionHost).Assembly.GetTypes())
		{
			if (!type.IsClass)
			{
				continue;
			}
			if (typeof(ItemHandler).IsAssignableFrom(type))
			{
				itemHandlers.Add(Activator.CreateInstance(type) as ItemHandler);
			}
			if (typeof(ISummaryBase).IsAssignableFrom(type))
			{
				summaryProviders.Add(Activator.CreateInstance(type) as ISummaryBase);
			}
		}
	}

	public IDictionary<long, IList<SummaryEntry>> GroupItemsByKey(IList<SettingsStore> items)
	{
		Dictionary<long, IList<SummaryEntry>> result = new Dictionary<long, IList<SummaryEntry>>();
		List<SummaryEntry> sharedEntries = new List<SummaryEntry>();
		// Key -1 is always present, even when empty, and holds the entries from all summary
		// providers.
		result[-1L] = sharedEntries;
		foreach (ISummaryBase provider in summaryProviders)
		{
			IList<SummaryEntry> entries = provider.a(items);
			if (entries.Count > 0)
			{
				sharedEntries.AddRange(entries);
			}
		}
		foreach (SettingsStore item in items)
		{
			IList<SummaryEntry> entries = CollectEntries(item);
			if (entries.Count > 0)
			{
				// Stores with no entries get no key, and a repeated version replaces the earlier
				// store's entries.
				result[item.GetVersion()] = entries;
			}
		}
		return result;
	}

	private IList<SummaryEntry> CollectEntries(SettingsStore store)
	{
		List<SummaryEntry> list = new List<SummaryEntry>();
		foreach (ItemHandler handler in itemHandlers)
		{
			list.AddRange(handler.c(store));
		}
		return list;
	}
}
