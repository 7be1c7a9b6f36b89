using System;
using System.Collections.Generic;
using System.Linq;
using PostSharp.Aspects;
using PostSharp.Aspects.Internals;

public class SequenceStatistics
{
    public ValueTriple Summarize(IList<byte[]> values, long totalCount)
    {
        #region Generated Entry

        Arguments<IList<byte[]>, long> generatedLocal = new Arguments<IList<byte[]>, long>();
        generatedLocal.Arg0 = values;
        generatedLocal.Arg1 = totalCount;
        MethodExecutionArgs executionArgs = new MethodExecutionArgs((object)null, (Arguments)generatedLocal);
        MethodRegistry02.b.OnEntry(executionArgs);

        #endregion

        try
        {
            string hex;
            int index;
            string current;
            RangeStats stats = new RangeStats();
            ((FrequencyTable<string>)stats).Primary = "";
            ((FrequencyTable<string>)stats).Secondary = "";
            stats.First = totalCount;
            if (values.Count == 0)
            {
                return stats;
            }
            else
            {
                stats.Second = values.Count;
            }
            hex = StringTable.fh(55747) + BitConverter.ToString(values[ResourceTables.GetInt(0)]).Replace(StringTable.fh(55756), "");
            ((FrequencyTable<string>)stats).Primary = hex;
            ((FrequencyTable<string>)stats).Secondary = hex;
            stats.Counts = new KeyValuePair<long, long>(-1L, ResourceTables.GetLong(0));
            stats.Secondary = new KeyValuePair<long, long>(-1L, -1L);
            index = ResourceTables.GetInt(0);
            for (; index < values.Count; index += ResourceTables.GetInt(1))
            {
                byte[] bytes = values[index];
                current = StringTable.fh(55747) + BitConverter.ToString(bytes).Replace(StringTable.fh(55756), "");
                if (String.Compare(current, ((FrequencyTable<string>)stats).Primary, ResourceTables.GetInt(1) != 0) < ResourceTables.GetInt(0))
                {
                    ((FrequencyTable<string>)stats).Primary = current;
                }
                if (String.Compare(current, ((FrequencyTable<string>)stats).Secondary, ResourceTables.GetInt(1) != 0) > ResourceTables.GetInt(0))
                {
                    ((FrequencyTable<string>)stats).Secondary = current;
                }
                if (!((FrequencyTable<string>)stats).Counts.ContainsKey(current))
                {
                    ((FrequencyTable<string>)stats).Counts.Add(current, ResourceTables.GetInt(0));
                }
                ((FrequencyTable<string>)stats).Counts[current] = ((FrequencyTable<string>)stats).Counts[current] + ResourceTables.GetInt(1);
                long shortest = stats.Counts.Value;
                if (bytes.Length < shortest)
                {
                    stats.Counts = new KeyValuePair<long, long>(index + ResourceTables.GetInt(1), bytes.Length);
                }
                long longest = stats.Secondary.Value;
                if (bytes.Length > longest)
                {
                    stats.Secondary = new KeyValuePair<long, long>(index + ResourceTables.GetInt(1), bytes.Length);
                }
                stats.Third += bytes.Length;
            }
            stats.Third = stats.Third / (values.Count * ResourceTables.GetDouble(7));
            ((ValueTriple)stats).Third = ((FrequencyTable<string>)stats).Counts.Count;
            var lengths = values.Select(value => value.Length).OrderBy(length => length).ToList();
            var lengthCount = lengths.Count;
            var hasSingleMiddle = (lengthCount % ResourceTables.GetInt(4)) != ResourceTables.GetInt(0);
            stats.Weight = hasSingleMiddle ? lengths[(lengthCount + ResourceTables.GetInt(1)) / ResourceTables.GetInt(4) - ResourceTables.GetInt(1)] : (lengths[lengthCount / ResourceTables.GetInt(4) - ResourceTables.GetInt(1)] + lengths[lengthCount / ResourceTables.GetInt(4)]) / ResourceTables.GetDouble(18);
            return stats;
        }
        catch (Exception exception)
        {
            #region Generated Exception Handler

            executionArgs.Exception = exception;
            MethodRegistry02.b.OnException(executionArgs);

            switch (executionArgs.FlowBehavior)
            {
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    executionArgs.Exception = null;
                    break;
                case FlowBehavior.ThrowException:
                    throw executionArgs.Exception;
                default:
                    throw;
            }

            #endregion
        }
        finally
        {
            #region Generated Exit

            MethodRegistry02.b.OnExit(executionArgs);

            #endregion
        }

        return null;
    }

    #region Generated Constructors

    public SequenceStatistics()
    {
        MethodExecutionArgs executionArgs = new MethodExecutionArgs((object)null, Arguments.Empty);
        MethodRegistry02.d.OnEntry(executionArgs);
        try
        {
        }
        catch (Exception exception)
        {
            executionArgs.Exception = exception;
            MethodRegistry02.d.OnException(executionArgs);

            switch (executionArgs.FlowBehavior)
            {
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    executionArgs.Exception = null;
                    return;
                case FlowBehavior.ThrowException:
                    throw executionArgs.Exception;
                default:
                    throw;
            }
        }
        finally
        {
            MethodRegistry02.d.OnExit(executionArgs);
        }
    }

    static SequenceStatistics()
    {
        MethodRegistry02.Initialize();
    }

    #endregion
}
