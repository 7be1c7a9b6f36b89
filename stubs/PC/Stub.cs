// Stand-in for PresentationCore (WPF), which Mono lacks: only the types the WPF editor's IWpfTextView names (its Background).
namespace System.Windows.Media {
  public abstract class Brush { }
}
