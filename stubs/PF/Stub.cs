// Stand-in for PresentationFramework (WPF), which Mono lacks: only the types Shell.15.0 touches while siting a package.
namespace System.Windows {
  public class Application { public static Application Current => null; public System.Windows.Threading.Dispatcher Dispatcher => null; }
  public enum ResourceDictionaryLocation { None, SourceAssembly, ExternalAssembly }
  // The WPF editor's IWpfTextView names it (its VisualElement), so Mono needs it to load that interface.
  public class FrameworkElement { }
  [AttributeUsage(AttributeTargets.Assembly)] public sealed class ThemeInfoAttribute : Attribute { public ThemeInfoAttribute(ResourceDictionaryLocation a, ResourceDictionaryLocation b) {} }
}
// the bases of the VS shell's tab parts that the window colouring names (a strip keeps a tab item; the
// tab painting's lambdas name the dock target and tab panel), so that their types load; no WPF behind them.
namespace System.Windows.Controls {
  public class TabItem : System.Windows.DependencyObject { }
  public class Border : System.Windows.DependencyObject { }
  public class Panel : System.Windows.DependencyObject { }
}
