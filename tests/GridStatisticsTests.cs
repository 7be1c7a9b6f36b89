using System;
using System.Collections.Generic;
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

    static IEnumerable<string> Texts(Control control) => control.Controls.Cast<Control>().SelectMany(c => new[] { c.Text }.Concat(Texts(c))).ToList();

    static HistogramControl Histogram(Control panel) => Field<FlowLayoutPanel>(panel, "flp_Goofy").Controls.OfType<HistogramControl>().Single();

    // The grid data operations feature, created at the start, puts its commands on its popup of the menu bar; with the
    // results grid focused, "statistics" shows the first commit's column filter panel (012 ColumnFilterPanel) in the
    // detached window: a histogram for the selected cells' column, whose figures (016's summarizers) show when it opens:
    // numbers, texts with part 016's chart, dates with its footer. The operations window's command shows that window.
    [Fact]
    public void TheStatisticsCommandShowsTheFocusedGridsSelectionInThePanel() => WithHost((host, connector) =>
    {
        var query = host.Queries[0];
        foreach (var cell in new[] { "1", "2", "3", "4", "NULL", "pear", "apple", "2024-02-29 13:05:00", "2023-01-01" }) query.Grid.Rows.Add(cell);
        host.EditorWindow.Activate();
        var windows = host.OwnedForms.Where(f => f.Controls.OfType<ColumnFilterPanel>().Any()).ToList();
        Assert.Equal(2, windows.Count);
        Func<long, long, IEnumerable<string>> statistics = (first, count) =>
        {
            query.Results.SelectedCells = Rows(first, count);
            host.Activate();
            query.Results.Focus();
            Application.DoEvents();
            All(host.MenuBar.Items).Single(i => i.Text == "Statistics of the focused grid").PerformClick();
            var histogram = Histogram(windows[1].Controls[0]);
            Field<CheckBox>(histogram, "headerCheckBox").Checked = true;
            return Texts(histogram);
        };

        var numbers = statistics(0, 5);
        Assert.True(windows[1].Visible);
        foreach (var text in new[] { "Result 1 distribution", "Memory Used 10.00", "Start 1.00", "Total Memory 4.00", "2.50", "Cache Hit 1.12" })
            Assert.Contains(text, numbers);
        Assert.Contains("57508" + "4" + "57520" + "4" + "57539", numbers);   // values and distinct values, between hidden texts
        var texts = statistics(4, 3);
        Assert.Contains("Type: apple", texts);
        Assert.Contains("Line #pear", texts);
        var dates = statistics(7, 2);
        Assert.Contains("Trued Checked Node in Row Property:2023-01-01 00:00:00", dates);
        Assert.Contains("Trued Checked Node in Visible Filtered Rows For 2024-02-29 13:05:00", dates);

        Assert.False(windows[0].Visible);
        All(host.MenuBar.Items).Single(i => i.Text == "Grid Data Operations window").PerformClick();
        Assert.True(windows[0].Visible);
    });

    // On the results grid's context menu, "Detach the focused grid" binds the panel with its histograms loaded: over two
    // values, two bars; the panel's filter of the numbers' colour group hides their histogram and shows it again.
    [Fact]
    public void TheGridsContextMenuDetachesTheGridIntoThePanelWhoseFilterHidesItsHistogram() => WithHost((host, connector) =>
    {
        var query = host.Queries[0];
        query.Grid.Rows.Add("1");
        query.Grid.Rows.Add("2");
        host.EditorWindow.Activate();
        query.Results.SelectedCells = Rows(0, 2);
        query.Results.Focus();
        Application.DoEvents();
        All(host.Grid.ContextMenuStrip.Items).Single(i => i.Text == "Detach the focused grid").PerformClick();

        var panel = host.OwnedForms.Where(f => f.Visible).SelectMany(f => f.Controls.OfType<ColumnFilterPanel>()).Single();
        var histogram = Histogram(panel);
        Assert.True(histogram.IsExpanded);
        Assert.Equal(2, Field<RadioButton>(histogram, "topBarsRadioButton").Tag);
        Field<CheckBox>(panel, "chk_Blue").Checked = false;
        Assert.False(histogram.Visible);
        Field<CheckBox>(panel, "chk_Blue").Checked = true;
        Assert.True(histogram.Visible);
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

    // Part 016's chart of the texts' summary (RangeChartView) shows its duration bar, its CPU bar and its legend in one
    // opaque teal.
    [Fact]
    public void TheTextChartShowsItsBarsAndLegendInOpaqueTeal()
    {
        var words = (LayoutSettings)new WordAnalyzer().AnalyzeWords(new[] { "one two three", "X", "one two three" }, 4);
        using (var chart = new RangeChartView())
        {
            chart.SetDataSource(words);
            var teal = System.Drawing.Color.FromArgb(255, 0x00, 0x7F, 0x7F);
            Assert.Equal(teal, Field<Panel>(chart, "panelDurationBar").BackColor);
            Assert.Equal(teal, Field<Panel>(chart, "panelCpuBar").BackColor);
            Assert.Equal(teal, Field<Label>(chart, "lblLegend").ForeColor);
        }
    }

    // "Settings..." opens the feature's page (016 GridDataSettingsForm); its decimal places, applied with OK, are the
    // statistics' format, and are saved with the other settings (they stay after a reload).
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
            Settings().Reload();
            Assert.Equal("1,234.6", GridWindowController.FormatDecimal(1234.56));
        }
        finally
        {
            Settings()["NumberOfDecimalPlaces"] = (short)3;
            Settings().Save();
        }
    });
}
