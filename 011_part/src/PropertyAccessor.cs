using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Threading;
using Microsoft.SqlServer.Management.Sdk.Sfc;
using Microsoft.SqlServer.Management.UI.ConnectionDlg;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;

/// <summary>Wrapper class for properties, dynamically cached for efficient access.</summary>
public class PropertyAccessor
{
	private string name; // PropertyName
	private Func<object, object> getter; // PropertyValue getter

	public string Name { get => this.name; set => this.name = value; }
	/// <summary>
	/// The getter takes the instance boxed as object and returns the value boxed; passing an
	/// instance of an unrelated type fails with an invalid cast.
	/// </summary>
	public Func<object, object> Getter { get => this.getter; set => this.getter = value; }

	// Cache MethodInfo for CallInnerDelegate
	private static readonly MethodInfo callInnerDelegateMethod = typeof(PropertyAccessor).GetMethod("CallInnerDelegate", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);

	/// <summary>Returns properties for a given type, cached to minimize repeated reflection.</summary>
	public static PropertyAccessor[] GetAccessors(Type type) => accessorCache.GetOrAdd(type, t => t.GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0 && !p.GetGetMethod(true).IsStatic).Select(p =>
	{
		// Create a delegate to access the getter dynamically
		Type instanceType = p.DeclaringType;
		// Each property gets a getter built from its own declaring type and property type, so
		// inherited properties cast the instance to the declaring class, not to the type the cache
		// is keyed on.
		Type valueType = p.PropertyType;

		// Compile a getter delegate: Func<object, object>
		Func<object, object> getter = instanceType.IsValueType ? (obj => p.GetValue(obj)) : (Func<object, object>)callInnerDelegateMethod
			.MakeGenericMethod(instanceType, valueType)
			.Invoke(null, new object[] { Delegate.CreateDelegate(
				typeof(Func<,>).MakeGenericType(instanceType, valueType),
				p.GetGetMethod(true)) });

		// The getter is created once per property when the type is first seen; later calls reuse
		// the cached array instead of reflecting again.
		return new PropertyAccessor { Name = p.Name, Getter = getter };
	}).ToArray());

	// Cache of property arrays per type
	private static readonly System.Collections.Concurrent.ConcurrentDictionary<Type, PropertyAccessor[]> accessorCache = new System.Collections.Concurrent.ConcurrentDictionary<Type, PropertyAccessor[]>();

	/// <summary>Generic helper to create Func<object, object> from typed delegate.</summary>
	private static Func<object, object> CallInnerDelegate<TClass, TResult>(Func<TClass, TResult> deleg)
		=> obj => deleg((TClass)obj);
}
