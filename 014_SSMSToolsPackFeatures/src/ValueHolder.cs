/// <summary>
/// Holds a ScoredImageView, a double amount and a string label through get/set pairs that perform
/// no checks; fields stay null or zero until set.
/// </summary>
internal sealed class ValueHolder {

	private ScoredImageView item;
	private double amount;
	private string label;

	internal ScoredImageView GetItem() {
		return item;
	}

	internal void SetItem( ScoredImageView value ) {
		item = value;
	}

	internal double GetAmount() {
		return amount;
	}

	internal void SetAmount( double value ) {
		amount = value;
	}

	internal string GetLabel() {
		return label;
	}

	internal void SetLabel( string value ) {
		label = value;
	}
}
