using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.SqlMgmt.ShowPlan;

// <summary>
//
//    Finds and searches the nodes of the graphical execution plan of SSMS.
//
// </summary>
public class PlanGraphSearch
{
    private Control _hostControl;
    private GraphControl _graphControl;
    private Control _graphContolChild;

    public PlanGraphSearch(Control SsmsQueryPlanControl)
    {
        this.HostControl = SsmsQueryPlanControl; //Control of the given view of SSMS

        //find the graph control
        var controls = SsmsQueryPlanControl.AllControls().ToList();
        // FirstOrDefault gives null when the view holds no GraphControl. Any later member that
        // uses GraphControl then throws NullReferenceException.
        GraphControl = controls.OfType<GraphControl>().FirstOrDefault();

        //find the child
        ViewerControl = controls.Where(t => t.GetType().FullName.Contains("WorldControl")).FirstOrDefault();
    }

    // <summary>
    //
    //   Gibt den Text des Wurzelknotens eines grafischen Ausführungsplanes zurück.
    //
    // </summary>
    public string RootNodeText
    {
        get
        {
            // ExecutionPlanText is read first, CategoryText is the fallback, and "" is returned
            // when neither is a string, so callers never receive null.
            string text = this.GraphControl.RootNode.NodeOriginal.Root["ExecutionPlanText"] as string;

            if (text == null)
            {
                text = this.GraphControl.RootNode.NodeOriginal.Root["CategoryText"] as string;

                if (text == null)
                {
                    text = "";
                }
            }

            return text;
        }
    }

    // <summary>
    //
    //   Das im Konstruktor übergebene Control.
    //
    // </summary>
    public Control HostControl
    {
        get
        {
            return this._hostControl;
        }
        private set
        {
            this._hostControl = value;
        }
    }

    // <summary>
    //
    //   Gibt die GraphControl von SSMS zurück.
    //
    // </summary>
    public GraphControl GraphControl
    {
        get
        {
            return this._graphControl;
        }
        private set
        {
            this._graphControl = value;
        }
    }

    // <summary>
    //
    //   Das Control der Plan-Anzeige dient im Prinzip nur
    //   zum Zeichnen der Plan-Anzeige in eine Bitmap.
    //
    // </summary>
    public Control ViewerControl
    {
        get
        {
            return this._graphContolChild;
        }
        private set
        {
            this._graphContolChild = value;
        }
    }

    // <summary>
    //
    //   Liefert alle Treffer in den Knoten des XML-Plan-Controls.
    //
    // </summary>
    // <param name="searchtext">Text nach dem gesucht wird.</param>
    public IEnumerable<LabeledSample> SearchByName(string searchtext)
    {
        return this.SearchRows(searchtext, SearchMode.All);
    }

    // <summary>
    //
    //   Liefert alle Treffer in den Knoten des XML-Plan-Controls.
    //
    // </summary>
    // <param name="Searchtext">Text nach dem mit der gegebenen Methode gesucht wird.</param>
    // <param name="MatchingType">Stellt die Art des Textvergleichs ein.</param>
    public IEnumerable<LabeledSample> SearchRows(string Searchtext, SearchMode MatchingType)
    {
        if (MatchingType == SearchMode.Nothing)
        {
            return new List<LabeledSample>();
        }

        // Every node is cast to NodeDisplay, so a node of any other type in the collection throws
        // InvalidCastException during enumeration.
        var plannodes = this.GraphControl.Nodes.Cast<NodeDisplay>();

        // The results are lazy queries and run only when the caller enumerates them, so the graph
        // must still be alive at that point.
        var nodesmatches = this.SearchInPlanDisplay(plannodes, Searchtext, MatchingType); //search in visible text

        // Union drops samples that the name search and the property search both produce, provided
        // LabeledSample compares by value. The matches are then ordered by Ticks descending with
        // Value as the tie breaker, so each sort key comes from the ScaleFactors given to the
        // sample.
        var matches = nodesmatches.Union(this.SearchInXml(plannodes, Searchtext, MatchingType))
                                      .OrderByDescending(t => t.Ticks)
                                      .ThenBy(t => t.Value); //search in original xml data

        return matches;
    }

    // <summary>
    //
    //   Nur der Knotenname.
    //
    // </summary>
    // <param name="NodeNodes">Liste aller Knoten/Elemente eines Plans.</param>
    // <param name="Searchtext">Zu suchender Text.</param>
    // <param name="MatchingType">Vergleichsmethode.</param>
    private IEnumerable<LabeledSample> SearchInPlanDisplay(IEnumerable<NodeDisplay> NodeNodes, string Searchtext, SearchMode MatchingType)
    {
        IEnumerable<LabeledSample> resultequal = new List<LabeledSample>();
        IEnumerable<LabeledSample> resultstarts = new List<LabeledSample>();
        IEnumerable<LabeledSample> resultends = new List<LabeledSample>();
        IEnumerable<LabeledSample> resultcontains = new List<LabeledSample>();


        // In All mode one name can match several modes at once, for example "Sort" against "Sort"
        // matches all four. Each mode adds its own sample with its own factor, and Union only
        // collapses samples that are fully equal.
        if (MatchingType == SearchMode.Equal | MatchingType == SearchMode.All)
        {
            // DisplayName is not checked for null, so a node without a display name throws here
            // during enumeration.
            resultequal = NodeNodes.Where(t => t.DisplayName.Equals(Searchtext, StringComparison.OrdinalIgnoreCase)) //Equal
                         .Select(t => new LabeledSample(t.ID, ScaleFactors.Factor1, "DisplayName", t.DisplayName)); //short element text

        }

        if (MatchingType == SearchMode.Startswith | MatchingType == SearchMode.All)
        {
            resultstarts = NodeNodes.Where(t => t.DisplayName.StartsWith(Searchtext, StringComparison.OrdinalIgnoreCase)) // Startswith
                       .Select(t => new LabeledSample(t.ID, ScaleFactors.Factor2, "DisplayName", t.DisplayName)); //short element text

        }

        if (MatchingType == SearchMode.Endswith | MatchingType == SearchMode.All)
        {

            resultends = NodeNodes.Where(t => t.DisplayName.EndsWith(Searchtext, StringComparison.OrdinalIgnoreCase)) // Endswith
                       .Select(t => new LabeledSample(t.ID, ScaleFactors.Factor3, "DisplayName", t.DisplayName)); //short element text
        }

        if (MatchingType == SearchMode.Contains | MatchingType == SearchMode.All)
        {
            resultcontains = NodeNodes.Where(t => t.DisplayName.IndexOf(Searchtext, StringComparison.OrdinalIgnoreCase) >= 0) // Contains
                        .Select(t => new LabeledSample(t.ID, ScaleFactors.Factor4, "DisplayName", t.DisplayName)); //short element text
        }


        return resultequal.Union(resultstarts).Union(resultends).Union(resultcontains);

    }

    // <summary>
    //
    //   Alle Suchmethoden auf alle Eigenschaften eines
    //   Plan-Knotens des Ausführungsplans.
    //
    // </summary>
    // <param name="NodeNodes">Liste aller Knoten/Elemente eines Plans.</param>
    // <param name="Searchtext">Zu suchender Text.</param>
    // <param name="MatchingType">Vergleichsmethode.</param>
    private IEnumerable<LabeledSample> SearchInXml(IEnumerable<NodeDisplay> NodeNodes, string Searchtext, SearchMode MatchingType)
    {

        // This check repeats the guard in SearchRows so the method also returns nothing when it is
        // called directly with Nothing.
        if (MatchingType == SearchMode.Nothing)
        {
            return new List<LabeledSample>();
        }

        IEnumerable<LabeledSample> resultequal = new List<LabeledSample>();
        IEnumerable<LabeledSample> resultstarts = new List<LabeledSample>();
        IEnumerable<LabeledSample> resultends = new List<LabeledSample>();
        IEnumerable<LabeledSample> resultcontains = new List<LabeledSample>();

        // all propertys of all nodes,
        // defined as triple <element id as long, property name as string, property value as string>
        IEnumerable<Triple<long, string, string>> properties = NodeNodes
                                                    .SelectMany(t => t.NodeOriginal.Properties.Cast<PropertyDescriptor>(),
                                                                ((t1, t2) => new Triple<long, string, string>(t1.ID, t2.Name,
                                                                                                             (t2.GetValue(t1) ??
                                                                                                             "").ToString())));

        //EQUAL
        if ((MatchingType == SearchMode.Equal) | (MatchingType == SearchMode.All))
        {
            // Empty values are skipped, so an empty search text still matches nothing through
            // Equal. StartsWith, EndsWith and IndexOf with "" are true for any non-empty value,
            // though, so every property of every node would match those modes.
            resultequal = properties.Where(t => t.Third() != "" && t.Third().Equals(Searchtext, StringComparison.OrdinalIgnoreCase)) // Equal
                                    .Select(t => new LabeledSample(t.First(), ScaleFactors.Factor1, t.Second(), t.Third())); //short element text
        }

        //STARTSWITH
        if ((MatchingType == SearchMode.Startswith) | (MatchingType == SearchMode.All))
        {
            resultstarts = properties.Where(t => t.Third() != "" && t.Third().StartsWith(Searchtext, StringComparison.OrdinalIgnoreCase)) // StartsWith
                                .Select(t => new LabeledSample(t.First(), ScaleFactors.Factor2, t.Second(), t.Third())); //short element text
        }

        //ENDSWITH
        if ((MatchingType == SearchMode.Endswith) | (MatchingType == SearchMode.All))
        {
            resultends = properties.Where(t => t.Third() != "" && t.Third().EndsWith(Searchtext, StringComparison.OrdinalIgnoreCase)) // EndsWith
                                   .Select(t => new LabeledSample(t.First(), ScaleFactors.Factor3, t.Second(), t.Third())); //short element text
        }

        //CONTAINS
        if ((MatchingType == SearchMode.Contains) | (MatchingType == SearchMode.All))
        {
            resultcontains = properties.Where(t => t.Third() != "" && t.Third().IndexOf(Searchtext, StringComparison.OrdinalIgnoreCase) >= 0) // Contains
                                       .Select(t => new LabeledSample(t.First(), ScaleFactors.Factor4, t.Second(), t.Third())); //short element text
        }

        //alle zusammen
        return resultequal.Union(resultstarts).Union(resultends).Union(resultcontains);
    }

    // <summary>
    //
    //   Wählt das Element aus und versucht es in den Anzeigebereich zu scrollen.
    //
    // </summary>
    // <param name="Id">Element ID des PlanNodes.</param>
    public void SelectNodeById(long Id)
    {
        var element = this.GraphControl.Nodes.Cast<NodeDisplay>()
                                             .Where(t => t.ID == Id)
                                             .FirstOrDefault();

        // An unknown id throws, unlike the search methods, which return empty results.
        if (element is null)
        {
            throw new Exception("Element id '" + Id.ToString() + "' not found in Nodes collection.");
        }

        // The selection is cleared first, because selecting a second node directly after a first
        // one does not refresh the display.
        this.GraphControl.SelectIDisplayObject(null); //to refresh (needed for second element)

        this.GraphControl.SelectNode(element);

        //focus the plan window
        // without the Windows.Control.Focus() methode is SSMS
        // to confused to paint correct
        this.GraphControl.Activate();

        // if horizontal scroll bar are visible
        // we have to scroll a little more to see the element, which is at the whole right
        if (this.GraphControl.hScrollBar.Visible == false)
        {
            return;
        }

        var rect = ((Microsoft.AnalysisServices.Graphing.NodeDisplay)element).BoundingRect;

        // BoundingRect.Left is a position in world coordinates, so dividing by WorldSize.Width
        // gives its relative position across the whole graph. Example: Left 1500 in a world 3000
        // wide gives 0.5, so a Maximum of 800 puts the scroll bar at 400.
        double percent = (double)rect.Left * 1 / this.GraphControl.WorldSize.Width; // to percent

        // Math.Min keeps the value at or below Maximum, because a node at the far right edge could
        // give a percent near 1 and assigning a Value above Maximum throws.
        int setvalue = Math.Min(System.Convert.ToInt32(this.GraphControl.hScrollBar.Maximum * percent), this.GraphControl.hScrollBar.Maximum);

        this.GraphControl.hScrollBar.Value = setvalue;
    }

    // <summary>
    //
    //   Zeichnet die Plan-Anzeige und die Plan-Visualisierung
    //   des GraphControl untereinander in eine Bitmap.
    //
    // </summary>
    public Bitmap CaptureGraphImage()
    {
        int planwidth = default;
        int planheight = default;

        try
        {
            Bitmap finalbmp = null;

            // The viewer is captured on its own before the graph is copied, because the graph copy
            // goes through the clipboard and overwrites whatever the clipboard held before.
            using (Bitmap middlebmp = new Bitmap(this.ViewerControl.Width,
                                                 this.ViewerControl.Height))
            {
                this.ViewerControl.DrawToBitmap(middlebmp,
                                               new Rectangle(0, 0,
                                                             this.ViewerControl.Width,
                                                             this.ViewerControl.Height));

                planwidth = this.GraphControl.WorldControlBounds.Width;
                planheight = this.GraphControl.WorldControlBounds.Height;

                this.GraphControl.CopyGraphBitmapToClipboard();

                // to get image from clipboard
                using (Bitmap clipboardbmp = Clipboard.GetImage() as Bitmap)
                {
                    planwidth = Math.Max(middlebmp.Width, clipboardbmp.Width);
                    planheight = middlebmp.Height + clipboardbmp.Height;

                    finalbmp = new Bitmap(planwidth, planheight);


                    var drawpoint = new Point(0, 0);

                    using (var gx = Graphics.FromImage(finalbmp))
                    {
                        // The white fill covers the strip to the right of the narrower image. A
                        // new Bitmap is transparent otherwise.
                        gx.FillRectangle(Brushes.White, 0, 0,
                                         finalbmp.Width,
                                         finalbmp.Height);


                        gx.DrawImage(middlebmp, drawpoint);

                        // The graph image is placed directly below the viewer image, so the final
                        // height is the sum of both heights and the width is the larger of the
                        // two.
                        drawpoint = new System.Drawing.Point(drawpoint.X, drawpoint.Y + middlebmp.Height);

                        gx.DrawImage(clipboardbmp, drawpoint);
                    }
                }
            }

            return finalbmp;
        }
        catch (Exception ex)
        {

            // planwidth and planheight hold the last size that was assigned, so the logged size
            // shows how far the capture got before it failed.
            TraceLog.LogException("Failed to make graph plan screenshot. Image size: ", string.Join(", ", planwidth, planheight), ex);

            System.Windows.Forms.MessageBox.Show(
                        "Failed to make graph plan screenshot." + Environment.NewLine +
                        "Please see error log." + Environment.NewLine +
                        "Parameter:" +
                        $"{planwidth} x {planheight}",
                        "SSMSTools",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);

            // On failure a 1x1 bitmap is returned instead of null, so callers always receive an
            // image they must dispose.
            return new Bitmap(1, 1);
        }

    }
}
