/*
 * Reflects over ProviderBase's assembly to create one instance of each lookup and item provider
 * class, then builds a findings index: lookup results over all nodes go under key -1, and item
 * results go per node under that node's c() value.
 */
using System;
using System.Collections.Generic;

internal sealed class ProviderRegistry : ProviderBase
{
	private List<LookupProvider> lookupProviders;

	private List<ItemProvider> itemProviders;

	public ProviderRegistry()
	{
		lookupProviders = new List<LookupProvider>();
		itemProviders = new List<ItemProvider>();

		Type[] types = typeof(ProviderBase).Assembly.GetTypes();
		for (int i = 0; i < types.Length; i++)
		{
			Type type = types[i];
			if (!type.IsClass)
			{
				continue;
			}
			// Checks aren't exclusive, so a class of both kinds gets two instances.
			if (typeof(ItemProvider).IsAssignableFrom(type))
			{
				itemProviders.Add(Activator.CreateInstance(type) as ItemProvider);
			}
			if (typeof(LookupProvider).IsAssignableFrom(type))
			{
				lookupProviders.Add(Activator.CreateInstance(type) as LookupProvider);
			}
		}
	}

	public IDictionary<long, IList<Finding>> BuildIndex(IList<NodeDetails> nodes)
	{
		Dictionary<long, IList<Finding>> result = new Dictionary<long, IList<Finding>>();
		// Key -1 exists even when empty, so callers need no presence check.
		result[-1L] = new List<Finding>();

		foreach (LookupProvider lookup in lookupProviders)
		{
			IList<Finding> found = lookup.a(nodes);
			if (found.Count > 0)
			{
				(result[-1L] as List<Finding>).AddRange(found);
			}
		}

		foreach (NodeDetails node in nodes)
		{
			IList<Finding> findings = CollectFindings(node);
			if (findings.Count > 0)
			{
				// Nodes without findings get no entry; a repeated key replaces the earlier list.
				result[node.c()] = findings;
			}
		}
		return result;
	}

	private IList<Finding> CollectFindings(NodeDetails node)
	{
		List<Finding> findings = new List<Finding>();
		foreach (ItemProvider provider in itemProviders)
		{
			findings.AddRange(provider.c(node));
		}
		return findings;
	}
}
