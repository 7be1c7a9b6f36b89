/*
 * Builds, once per type, a cached array of name and getter pairs for the type's public readable
 * non-indexer instance properties. Each getter takes the instance as object and returns the value
 * boxed as object. Structs get a compiled expression, and classes get a typed open delegate
 * wrapped by CallInnerDelegate.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Linq.Expressions;
using System.Collections.Concurrent;

public class PropertyAccessor
{
    /// <summary>
    /// ConcurrentDictionary.GetOrAdd may run the factory more than once under contention, but only
    /// one array per type is kept and returned.
    /// </summary>
    private static readonly ConcurrentDictionary<Type, PropertyAccessor[]> cache
      = new ConcurrentDictionary<Type, PropertyAccessor[]>();

    public static PropertyAccessor[] GetAccessors(Type type)
    {
        return cache.GetOrAdd(type, t => t.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .Where(p => p.CanRead && p.GetIndexParameters().Length == 0)
                    .Select(p => new PropertyAccessor
                    {
                        Name = p.Name,
                        Getter = (Func<object, object>)CreateGetDelegate(p)
                    }).ToArray()
                );
    }

    /// <summary>
    /// Binds the getter as an open-instance delegate (declaring type to property type), or as a
    /// compiled expression for value types, so each call skips MethodInfo.Invoke.
    /// </summary>
    private static object CreateGetDelegate(PropertyInfo property)
    {
        var getMethod = property.GetGetMethod(true);
        var type1 = property.DeclaringType;
        var type2 = property.PropertyType;
        // An open-instance delegate over a struct getter would need the instance by reference, so
        // this path unboxes and reboxes through an expression tree instead.
        if (type1.IsValueType)
        {
            var param = Expression.Parameter(typeof(object), "i");
            var body = Expression.Convert(Expression.Property(Expression.Convert(param, type1), property), typeof(object));
            return Expression.Lambda<Func<object, object>>(body, param).Compile();
        }
        var delegateType = typeof(Func<,>).MakeGenericType(type1, type2);
        var getDelegate = Delegate.CreateDelegate(delegateType, getMethod);
        // Supplies the runtime types to the generic wrapper. For string.Length this yields a
        // Func<string,int> that is returned as a boxed int.
        var result = callClassMethod.MakeGenericMethod(type1, type2)
                                            .Invoke(null, new[] { getDelegate });
        return result;
    }

    /// <summary>
    /// Resolved by name, so renaming CallInnerDelegate leaves this null.
    /// </summary>
    private static readonly MethodInfo callClassMethod = typeof(PropertyAccessor).GetMethod("CallInnerDelegate", BindingFlags.Static | BindingFlags.NonPublic);

    private static Func<object, object> CallInnerDelegate<TClass, TResult>(Func<TClass, TResult> deleg)
    {
        // An argument that is not a TClass throws InvalidCastException here.
        return i => deleg((TClass)i);
    }

    public PropertyAccessor() { }
    public string Name { get; set; }
    public Func<object, object> Getter { get; set; }

}
