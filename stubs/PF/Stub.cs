// Stand-in for PresentationFramework (WPF), which Mono lacks: only the types Shell.15.0 touches while siting a package.
namespace System.Windows {
  public class Application { public static Application Current => null; public System.Windows.Threading.Dispatcher Dispatcher => null; }
  public enum ResourceDictionaryLocation { None, SourceAssembly, ExternalAssembly }
  // The WPF editor's IWpfTextView names it (its VisualElement), so Mono needs it to load that interface.
  public class FrameworkElement { }
  [AttributeUsage(AttributeTargets.Assembly)] public sealed class ThemeInfoAttribute : Attribute { public ThemeInfoAttribute(ResourceDictionaryLocation a, ResourceDictionaryLocation b) {} }
}
