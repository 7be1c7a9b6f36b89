/*
 * Summarises a list of byte arrays into one StatsReport, also reached through variables typed as
 * KeyCounter<string> and Budget. It records the smallest and largest hex text, a count per
 * distinct value, the 1-based positions of the shortest and longest arrays, a scaled mean length
 * and the median length. Each array becomes "0x"-prefixed hex text that is compared
 * case-insensitively.
 */
using System; 
using System.Collections.Generic; 
using System.Linq; 

public class ChunkAnalyzer 
{ 
    public Budget Analyze(IList<byte[]> values, long totalBytes) 
    { 
        StatsReport loadAnalysisResults = new StatsReport();
        KeyCounter<string> keyCounter = loadAnalysisResults;
        Budget budget = loadAnalysisResults;
        loadAnalysisResults.Total = totalBytes;
        keyCounter.Primary = "";
        keyCounter.Secondary = "";
        // An empty list returns at once, with only Total and the two empty key strings set.
        if (values.Count == 0)
        {
            return loadAnalysisResults;
        }
        loadAnalysisResults.Offset = values.Count;
        // Both bounds start from the first value's hex, so the first pass has a real value to
        // compare against.
        string str = string.Concat("0x", BitConverter.ToString(values[0]).Replace("-", ""));
        keyCounter.Primary = str;
        keyCounter.Secondary = str;
        loadAnalysisResults.Counts = new KeyValuePair<long, long>(-1L, ArrayDataAccess.GetLongElement(0));
        // Key -1 means no element has won yet; since every length is at least 0, the first array
        // always replaces this maximum.
        loadAnalysisResults.Secondary = new KeyValuePair<long, long>(-1L, -1L);
        for (int i = 0; i < values.Count; i++)
        {
            byte[] numArray = values[i];
            string str1 = string.Concat("0x", BitConverter.ToString(numArray).Replace("-", ""));
            // The comparison is textual, so "0x0AFF" sorts before "0x0B" even though it is longer.
            if (string.Compare(str1, keyCounter.Primary, true) < 0)
            {
                keyCounter.Primary = str1;
            }
            if (string.Compare(str1, keyCounter.Secondary, true) > 0)
            {
                keyCounter.Secondary = str1;
            }
            if (!keyCounter.Counts.ContainsKey(str1))
            {
                keyCounter.Counts.Add(str1, (long)0);
            }
            Dictionary<string, long> strs = keyCounter.Counts;
            string str2 = str1;
            long item = strs[str2];
            strs[str2] = item + (long)1;
            long length = (long)numArray.Length;
            KeyValuePair<long, long> keyValuePair = loadAnalysisResults.Counts;
            if (length < keyValuePair.Value)
            {
                // Positions are stored 1-based, hence i + 1.
                loadAnalysisResults.Counts = new KeyValuePair<long, long>((long)(i + 1), (long)numArray.Length);
            }
            long num = (long)numArray.Length;
            keyValuePair = loadAnalysisResults.Secondary;
            if (num > keyValuePair.Value)
            {
                loadAnalysisResults.Secondary = new KeyValuePair<long, long>((long)(i + 1), (long)numArray.Length);
            }
            loadAnalysisResults.Limit += numArray.Length;
        }
        loadAnalysisResults.Limit = loadAnalysisResults.Limit / (values.Count * ArrayDataAccess.GetDoubleElement(7));
        budget.Limit = keyCounter.Counts.Count;
        List<int> numericarray = (
            from c in values
            select c.Length into w
            orderby w
            select w).ToList<int>();
        int count = numericarray.Count;
        // Lengths 2,4,6,8 give (4+6)/2.0 = 5; lengths 2,4,6 give element (3+1)/2-1 = 1, which is
        // 4.
        loadAnalysisResults.Offset2 = (count % 2 != 0 ? numericarray[(count + 1) / 2 - 1] : (numericarray[count / 2 - 1] + numericarray[count / 2]) / 2.0);
        return loadAnalysisResults;
    }
}
