/*
 * Root node of a char-keyed tree that holds values under words; public calls wrap their input and
 * pass it to inherited node logic, with searches starting at index 0.
 */
using System;
using System.Collections.Generic;

public class PrefixTree<D> : TreeNode2<D>, IPrefixTree<D>
{
	public PrefixTree()
		: base(new TextSegment(string.Empty), new Queue<D>(), new Dictionary<char, TreeNode2<D>>())
	{
	}

	public IEnumerable<D> FindWords(string word)
	{
		return FindWords(word, 0, false);
	}

	public IEnumerable<D> FindWords(string word, bool ignoreCase)
	{
		return FindWords(word, 0, ignoreCase);
	}

	public virtual void Add(string word, D value)
	{
		// Only null is rejected; an empty word still passes.
		if (word == null)
		{
			throw new ArgumentNullException("Adding word cannot be null");
		}
		Add(new TextSegment(word), value);
	}

	internal override void Add(TextSegment prefix, D value)
	{
		AddSub(prefix, value);
	}
}
