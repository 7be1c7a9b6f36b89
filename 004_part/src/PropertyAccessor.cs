/*
 * Builds, and caches per type, name and getter pairs for a type's public, non-indexed properties.
 * Getters read a property from an object-typed instance. Most are open delegates bound to the
 * getter method and wrapped by CallInnerDelegate to take and return object, so reading avoids
 * PropertyInfo.GetValue. Value-type declaring types and static getters fall back to reflection.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

public class PropertyAccessor
{
    // Use a ConcurrentDictionary since multiple threads may want to obtain
    // properties at the same time.
    private static readonly ConcurrentDictionary<Type, PropertyAccessor[]> cache
        = new ConcurrentDictionary<Type, PropertyAccessor[]>();

    // Get the CallInnerDelegate method so we can call it
    private static readonly MethodInfo callInnerDelegateMethod = typeof(PropertyAccessor)
        .GetMethod("CallInnerDelegate",
            BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);

    private string name;
    private Func<object, object> getter;
    public string Name
    {
        get
        {
            return this.name;
        }
        set
        {
            this.name = value;
        }
    }
    public Func<object, object> Getter
    {
        get
        {
            return this.getter;
        }
        set
        {
            this.getter = value;
        }
    }

    /// <summary>
    /// GetOrAdd stores one array per type, which every later caller shares. Under contention the
    /// factory may run more than once, but only one result is kept. GetProperties() returns only
    /// public properties, and any with index parameters are dropped.
    /// </summary>
    public static PropertyAccessor[] GetAccessors(Type type)
    {
        return cache.GetOrAdd(type, targetType =>
                targetType.GetProperties().Where(property => property.GetIndexParameters().Length == 0)
                .Select(property => new
                {
                    Name = property.Name,
                    Info = property
                })
                .Select(entry => new PropertyAccessor
                {
                    Name = entry.Name,
                    Getter = FromPropGetter(entry.Info)
                })
                .ToArray());
    }

    /// <summary>
    /// The cast throws InvalidCastException when the object is not a TClass, and a value-type
    /// TResult is boxed.
    /// </summary>
    private static Func<object, object> CallInnerDelegate<TClass, TResult>(Func<TClass, TResult> deleg)
    {
        return new Func<object, object>((target) => deleg((TClass)target));
    }

    private static Func<object, object> FromPropGetter(PropertyInfo property)
    {
        // Passing true also finds a non-public getter on a property that is otherwise public.
        var getMethod = property.GetGetMethod(true);

        Func<object, object> ret;

        var classType = property.DeclaringType;
        var propType = property.PropertyType;

        // Static getters and struct instance getters cannot bind as Func<TClass, TResult>.
        if (classType.IsValueType || getMethod.IsStatic)
            return target => property.GetValue(target, null);

        // Builds an open instance delegate whose single parameter is the instance; for
        // string.Length this is a Func<string, int>.
        var getterDelegate = Delegate.CreateDelegate(typeof(Func<,>)
                .MakeGenericType(classType, property.PropertyType), getMethod);

        MethodInfo delegateMethod = callInnerDelegateMethod.MakeGenericMethod(classType,
            propType);
        // Reflection is used once here to close CallInnerDelegate over the two types; calls to the
        // returned getter then run without reflection.
        ret = (Func<object, object>)delegateMethod.Invoke(null, new object[] { getterDelegate });
        return ret;
    }

    public PropertyAccessor()
    {
    }
}
