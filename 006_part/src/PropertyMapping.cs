/*
 * GetMappings builds each type's array once and serves later calls from the shared static cache.
 * CreateMapping turns each getter into a strongly typed open-instance delegate. It then passes
 * that delegate through CallInnerDelegate, closed over the declaring and property types, to get a
 * Func<object, object> that casts its argument and boxes the result.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;

/// <summary>
/// Builds and caches one boxed getter delegate per public non-indexed instance property of a type, so values are read
/// without per-call reflection.
/// </summary>
public class PropertyMapping
{
    private static readonly ConcurrentDictionary<Type, PropertyMapping[]> PropertyHelpersCache = new ConcurrentDictionary<Type, PropertyMapping[]>();

    private static readonly MethodInfo CallPropertyGetterOpenGenericMethod =
        typeof (PropertyMapping).GetMethod(nameof(CallInnerDelegate), BindingFlags.NonPublic | BindingFlags.Static);

    /// <summary>
    /// Gets the property name.
    /// </summary>
    public string PropertyName { get; set; }

    public Func<object, object> Accessor { get; set; }

    public static PropertyMapping[] GetMappings(Type type)
    {
        // Indexers are skipped because their getters need index arguments; under contention
        // GetOrAdd may run the factory twice, but it stores a single array.
        return PropertyHelpersCache.GetOrAdd(type, x => x.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.GetIndexParameters().Length == 0).Select(CreateMapping).ToArray());
    }

    private static PropertyMapping CreateMapping(PropertyInfo property)
    {
        var type = property.DeclaringType;
        // The true argument also returns a non-public getter, so a public property with a private
        // get is still mapped.
        var getMethod = property.GetGetMethod(true);

        var openGetMethod = Delegate.CreateDelegate(typeof (Func<,>).MakeGenericType(type, property.PropertyType), getMethod);

        var closeGetMethod = CallPropertyGetterOpenGenericMethod.MakeGenericMethod(type, property.PropertyType);
        var lambda = (Func<object, object>) closeGetMethod.Invoke(null, new object[] {openGetMethod});

        return new PropertyMapping {PropertyName = property.Name, Accessor = lambda};
    }

    /// <summary>
    /// An argument of another type makes the cast throw InvalidCastException; value-type results
    /// are boxed on return.
    /// </summary>
    private static Func<object, object> CallInnerDelegate<TClass, TResult>(Func<TClass, TResult> deleg) => x => deleg((TClass) x);
}
