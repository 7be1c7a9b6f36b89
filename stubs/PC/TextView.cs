// Stand-in for PresentationCore (WPF), which Mono lacks: the brush that the WPF editor's IWpfTextView names
// (its Background), so that Mono can load that interface (the run-statement job's view of the query editor).
namespace System.Windows.Media {
  public abstract class Brush { }
}
