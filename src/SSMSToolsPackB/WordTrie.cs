using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Values indexed by word, one node per character, so a lookup finds a whole word or every word
/// that starts with it.
/// </summary>
public class WordTrie<T>
{
    private Dictionary<char, WordTrie<T>> children = new Dictionary<char, WordTrie<T>>();
    private List<T> values = new List<T>();

    public void Add(string word, T value)
    {
        WordTrie<T> node = this;
        foreach (char letter in word)
        {
            WordTrie<T> child;
            if (!node.children.TryGetValue(letter, out child))
                node.children[letter] = child = new WordTrie<T>();
            node = child;
        }
        node.values.Add(value);
    }

    /// <summary>
    /// With exact, the values added under this word; otherwise those added under any word that
    /// starts with it.
    /// </summary>
    public IEnumerable<T> Search(string word, bool exact)
    {
        WordTrie<T> node = this;
        foreach (char letter in word)
        {
            if (!node.children.TryGetValue(letter, out node))
                return Enumerable.Empty<T>();
        }
        return exact ? node.values : node.AllValues();
    }

    private IEnumerable<T> AllValues()
    {
        return values.Concat(children.Values.SelectMany(child => child.AllValues()));
    }
}
