/*
 * Collects the child controls of a parent whose runtime type name is exactly
 * "AutoHideTabbedMdiChildManager" and wraps each one in a ShowPlanGraphAdapter. The resulting
 * snapshot list is fixed at construction. Callers can then search every snapshot for matching
 * nodes, or copy graphs to bitmaps.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

public class ControlSnapshotSet
{
  private List<ShowPlanGraphAdapter> _controls;
  private Control _parent;

  public ControlSnapshotSet(Control parentControl)
  {
    IEnumerable<Control> controls = ControlExtensions.FindChildrenOfType(parentControl);

    // The match is on the exact type name string, so derived or differently named types are
    // skipped. If nothing matches, Snapshots is an empty list.
    IEnumerable<Control> ctlF = controls.Where(a => a.GetType().Name == "AutoHideTabbedMdiChildManager");
    _controls = ctlF.Select(a => new ShowPlanGraphAdapter(a)).ToList();
    _parent = parentControl;
  }

  public List<ShowPlanGraphAdapter> Snapshots
  {
    get { return _controls; }
    private set { _controls = value; }
  }

  public Control Root
  {
    get { return _parent; }
    private set { _parent = value; }
  }

  public virtual IDictionary<ShowPlanGraphAdapter, IEnumerable<LabeledMeasurement>> MapMatches(string findWhat)
  {
    return MapMatches(findWhat, MatchMode.ContainsOption);
  }

  public virtual IDictionary<ShowPlanGraphAdapter, IEnumerable<LabeledMeasurement>> MapMatches(string findWhat,
    MatchMode option)
  {
    IEnumerable<KeyValuePair<ShowPlanGraphAdapter, IEnumerable<LabeledMeasurement>>> items =
      Snapshots.Select(a => new KeyValuePair<ShowPlanGraphAdapter, IEnumerable<LabeledMeasurement>>(a,
        a.FindNodesMatching(findWhat, option)));
    Dictionary<ShowPlanGraphAdapter, IEnumerable<LabeledMeasurement>> result =
      new Dictionary<ShowPlanGraphAdapter, IEnumerable<LabeledMeasurement>>();
    // This runs FindNodesMatching for every snapshot now, keyed by its adapter. The per-adapter
    // results stay whatever FindNodesMatching returned.
    result = items.ToDictionary(kp => kp.Key, kp => kp.Value);
    return result;
  }

  public Bitmap GetFocusedBitmap()
  {
    // Returns the bitmap of the first snapshot whose panel or graph has focus. If none is focused,
    // it returns null.
    return Snapshots.Where(a => a.GraphPanel.Focused || ((Control)a.Graph).Focused).Select(a => a.CopyGraphToBitmap())
      .FirstOrDefault();
  }

  public IEnumerable<Bitmap> GetAllBitmaps()
  {
    // The query is lazy: each enumeration copies every graph again.
    return Snapshots.Select(a => a.CopyGraphToBitmap());
  }
}
