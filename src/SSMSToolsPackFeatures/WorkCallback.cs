/// <summary>
/// The work that PleaseWaitForm runs once it shows: it gets back the form's message and flag.
/// </summary>
internal delegate void WorkCallback(string message, bool flag);
