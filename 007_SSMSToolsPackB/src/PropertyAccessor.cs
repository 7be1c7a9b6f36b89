/*
 * Builds and caches, per type, named getters that read each non-indexed public property of an
 * object as a Func<object, object>. Instance getters on reference types become typed open
 * delegates, which are wrapped by a generic helper. Static and value-type getters fall back to
 * MethodInfo.Invoke.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;

public class PropertyAccessor
{
    private static readonly ConcurrentDictionary<Type, PropertyAccessor[]> _cache = new ConcurrentDictionary<Type, PropertyAccessor[]>();
    private static readonly MethodInfo _callInnerDelegateMethod = typeof(PropertyAccessor).GetMethod(EmbeddedResourceLoader.GetDataValue(7676), BindingFlags.NonPublic | BindingFlags.Static);

    public string Name { get; set; }

    public Func<object, object> Getter { get; set; }

    public static PropertyAccessor[] GetAccessors(Type type)
    {
        // Computed once per type and reused on later calls; indexers are excluded because their
        // getters need arguments.
        return _cache.GetOrAdd(type, t => type.GetProperties().Where(p => p.GetIndexParameters().Length == 0).Select(Create).ToArray());
    }

    private static PropertyAccessor Create(PropertyInfo property)
    {
        MethodInfo getMethod = property.GetGetMethod(true);
        Type declaringType = property.DeclaringType;
        Type propertyType = property.PropertyType;

        // Static getters and getters on value types cannot be opened as Func<TClass, TResult>.
        if (getMethod != null && (getMethod.IsStatic || declaringType.IsValueType))
        {
            return new PropertyAccessor { Name = property.Name, Getter = instance => getMethod.Invoke(instance, null) };
        }

        // Example: for a class C with an int property, this builds a Func<C, int>. The wrapper
        // then casts the object to C and boxes the int result.
        Delegate getterDelegate = Delegate.CreateDelegate(typeof(Func<,>).MakeGenericType(declaringType, propertyType), getMethod);

        var getter = (Func<object, object>)_callInnerDelegateMethod
            .MakeGenericMethod(declaringType, propertyType)
            .Invoke(null, new object[] { getterDelegate });

        return new PropertyAccessor { Name = property.Name, Getter = getter };
    }

    private static Func<object, object> CallInnerDelegate<TClass, TResult>(Func<TClass, TResult> deleg)
    {
        return instance => deleg((TClass)instance);
    }
}
