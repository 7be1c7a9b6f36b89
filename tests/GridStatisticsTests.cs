using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.UI.Grid;
using Xunit;
using static TestHost;

public class GridStatisticsTests
{
    static System.Configuration.ApplicationSettingsBase Settings() =>
        (System.Configuration.ApplicationSettingsBase)Type.GetType("SSMSToolsPackFeatures.GridDataOperations.GridDataOperationsSettings, SSMSAddIn", true).GetMethod("GetInstance").Invoke(null, null);

    static BlockOfCellsCollection Rows(long first, long count) => new BlockOfCellsCollection { new BlockOfCells(first, 1) { Height = count } };

    // The grid data operations feature, created at the start, puts its commands on its popup of the menu bar; with the
    // results grid focused, "statistics" shows its selected cells' summary in the detached window, which then follows
    // the grid's selection (numbers, texts with part 016's chart, dates). The operations window's command shows that window.
    [Fact]
    public void TheStatisticsCommandSummarisesTheFocusedGridsSelectionAndFollowsIt() => WithHost((host, connector) =>
    {
        var query = host.Queries[0];
        foreach (var cell in new[] { "1", "2", "3", "4", "NULL", "pear", "apple", "2024-02-29 13:05:00", "2023-01-01" }) query.Grid.Rows.Add(cell);
        host.EditorWindow.Activate();
        query.Results.SelectedCells = Rows(0, 5);
        query.Results.Focus();
        Application.DoEvents();
        All(host.MenuBar.Items).Single(i => i.Text == "Statistics of the focused grid").PerformClick();

        var windows = host.OwnedForms.Where(f => f.Controls.OfType<GridOperationHelper>().Any()).ToList();
        Assert.Equal(2, windows.Count);
        Assert.True(windows[1].Visible);
        Func<string> readout = () => windows[1].Controls[0].Controls.OfType<TextBox>().Single().Text;
        foreach (var line in new[] { "Cells: 5", "Values: 4", "Empty: 1", "Distinct: 4", "Sum: 10.000", "Minimum: 1.000", "Maximum: 4.000", "Average: 2.500", "Median: 2.500" })
            Assert.Contains(line + Environment.NewLine, readout());

        query.Results.SelectedCells = Rows(1, 2);
        Assert.Contains("Sum: 5.000", readout());
        query.Results.SelectedCells = Rows(4, 3);
        Assert.Contains("Empty: 1" + Environment.NewLine + "Distinct: 2" + Environment.NewLine + "First: apple" + Environment.NewLine + "Last: pear", readout());
        Assert.IsType<RangeChartView>(windows[1].Controls[0].Controls.OfType<Panel>().Single().Controls[0]);
        query.Results.SelectedCells = Rows(7, 2);
        Assert.Contains("Earliest: 2023-01-01 00:00:00" + Environment.NewLine + "Latest: 2024-02-29 13:05:00", readout());

        Assert.False(windows[0].Visible);
        All(host.MenuBar.Items).Single(i => i.Text == "Grid Data Operations window").PerformClick();
        Assert.True(windows[0].Visible);
    });

    // The summarizers: numbers give the sum, the average over the values, the median of the sorted values and the
    // population deviation, formatted with the setting's decimal places; texts are ordered as texts ("10" before "9"),
    // by case ignored for the word analysis, which finds the shortest and longest value and the lengths' and words' means;
    // the description lists the most frequent values, as many as the setting's TopNValues.
    [Fact]
    public void SummarizersFollowTheirRulesAndTheSettings()
    {
        var settings = Settings();
        var places = settings["NumberOfDecimalPlaces"];
        var top = settings["TopNValues"];
        try
        {
            settings["NumberOfDecimalPlaces"] = (short)2;
            settings["TopNValues"] = 1;
            var numbers = (MeasurementRecord)new NumericSummarizer().SummarizeDoubles(new[] { 5.0, 1, 2, 2 }, 6);
            Assert.Equal(new long[] { 6, 4, 2, 3 }, new[] { numbers.Upper, numbers.Lower, numbers.Range, ((SpanDescriptor)numbers).Offset });
            Assert.Equal(new[] { "10.00", "2.50", "2.00", "1.50", "1.00", "5.00" },
                new[] { numbers.Primary, numbers.Counts, numbers.Secondary, numbers.Offset, ((FrequencyTracker<double>)numbers).Primary, ((FrequencyTracker<double>)numbers).Secondary }.Select(numbers.FormatKey));
            Assert.Equal("1,234.50", numbers.FormatKey(1234.5));
            Assert.Contains("TOP LONGEST EXECUTION TIMES:" + Environment.NewLine + "2              ms -> 2.00" + Environment.NewLine + "TOP LOWEST", numbers.Describe());

            var texts = (TextSummary)new ObjectSummarizer().SummarizeObjects(new object[] { "9", "10", "9" }, 3);
            Assert.Equal(new object[] { "10", "9", 2L }, new object[] { texts.Primary, texts.Secondary, texts.Offset });

            var words = (LayoutSettings)new WordAnalyzer().AnalyzeWords(new[] { "one two three", "X", "one two three" }, 4);
            Assert.Equal(new object[] { "one two three", "X", 2L, 2L, 1L, 1L, 13L, 9.0, 13.0, 3.0 },
                new object[] { words.Primary, words.Secondary, words.Offset, words.ExtraRange.Key, words.ExtraRange.Value, words.HighRange.Key, words.HighRange.Value, words.Width, words.Height, words.Offset2 });
            Assert.Equal("2.33", words.ToDictionary()["62527"]);   // the mean of the words, under its hidden key
        }
        finally
        {
            settings["NumberOfDecimalPlaces"] = places;
            settings["TopNValues"] = top;
        }
    }

    // "Settings..." opens the feature's page (016 GridDataSettingsForm); its decimal places, applied with OK, are the
    // statistics' format.
    [Fact]
    public void TheSettingsPageSetsTheStatisticsDecimalPlaces() => WithHost((host, connector) =>
    {
        try
        {
            WhenOpen("GridDataSettingsForm", page =>
            {
                Field<NumericUpDown>(page, "DecimalNumbers").Value = 1;
                page.Controls.OfType<Button>().Single(b => b.Text == "Ok").PerformClick();
            }, All(((ToolStripMenuItem)All(host.MenuBar.Items).Single(i => i.Text == "Grid Data Operations")).DropDownItems).Single(i => i.Text == "Settings...").PerformClick);
            Assert.Equal("1,234.6", GridWindowController.FormatDecimal(1234.56));
        }
        finally
        {
            Settings()["NumberOfDecimalPlaces"] = (short)3;
        }
    });
}
