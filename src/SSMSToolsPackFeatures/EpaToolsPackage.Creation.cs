using System.Windows.Forms;

/// <summary>The feature's other half, not in the first commit: its constructor registers the commands.</summary>
public partial class EpaToolsPackage
{
	public EpaToolsPackage(AddInConnector owner)
		: base(owner)
	{
		this.AddCommands();
	}

	/// <summary>A runner over the plan graph of the active query window; null when the window shows no plan.</summary>
	private EpaRunner CreateRunner()
	{
		Control window = this.Owner.ScriptWindows.ActiveEditorControl;
		PlanGraphSearch plan = window == null ? null : new PlanGraphSearch(window);
		return plan == null || plan.Graph == null ? null : new EpaRunner(plan.Graph);
	}
}
