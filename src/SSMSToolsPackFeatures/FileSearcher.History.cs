using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;

internal sealed partial class FileSearcher
{
    /// <summary>
    /// The rows of one history file (012 ActionLogWriter's .sqc: one actionInfo element per query
    /// run) whose query text matches, in the order the table adds its columns: the file, the window,
    /// the start time, the connection, the duration (the log has none) and the query, which the
    /// table then puts first. The duration filter (operator and amount) has nothing to compare here.
    /// </summary>
    private IList<object[]> GetStatementHistory(string statementPath, Regex structuredCommentRegex, int days, int rows, DatabaseWorker bgThread)
    {
        var results = new List<object[]>();
        var settings = new XmlReaderSettings { ConformanceLevel = ConformanceLevel.Fragment };
        using (var reader = XmlReader.Create(statementPath, settings))
        {
            while (!bgThread.CancellationPending && reader.ReadToFollowing("actionInfo"))
            {
                var values = new Dictionary<string, string>();
                using (var entry = reader.ReadSubtree())
                {
                    entry.Read();
                    while (entry.Read())
                        if (entry.NodeType == XmlNodeType.Element)
                            values[entry.Name] = entry.ReadElementContentAsString();
                }
                string text;
                if (values.TryGetValue("commandText", out text) && structuredCommentRegex.IsMatch(text))
                    results.Add(new object[] { statementPath, Value(values, "sequenceId"), Value(values, "startTime"), Value(values, "dataSource"), null, text });
            }
        }
        return results;
    }

    private static string Value(Dictionary<string, string> values, string name)
    {
        string value;
        return values.TryGetValue(name, out value) ? value : "";
    }

    /// <summary>The names by which a file stands in the other list: its own file name.</summary>
    private IEnumerable<string> GetShortFileNames(string path)
    {
        yield return Path.GetFileName(path);
    }
}

/// <summary>Two values joined (013's file searcher pairs a file with its short name).</summary>
internal sealed class Pair2<T1, T2> : ValuePair<T1, T2>
{
    public Pair2(T1 first, T2 second) : base(first, second) { }

    public T1 First()
    {
        return this.GetFirst();
    }

    public T2 Second()
    {
        return this.GetSecond();
    }
}
