/*
 * Builds and caches, per type, name/getter pairs for readable properties without index parameters,
 * so callers can read values as object. Instance getters on reference types become compiled
 * delegates wrapped by CallInnerDelegate. Static getters and getters on value types fall back to
 * PropertyInfo.GetValue.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;

public class PropertyAccessor
{
	/// <summary>
	/// GetOrAdd may run the factory more than once under contention, but only one array per type is
	/// kept.
	/// </summary>
	private static readonly ConcurrentDictionary<Type, PropertyAccessor[]> cache = new ConcurrentDictionary<Type, PropertyAccessor[]>();

	/// <summary>
	/// Resolved once so it can be closed with MakeGenericMethod for each property's types.
	/// </summary>
	private static readonly MethodInfo callInnerDelegateMethod = typeof(PropertyAccessor).GetMethod(StringTable.fe(1361), (BindingFlags)ConstantTable.fi(125));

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

	public static PropertyAccessor[] GetAccessors(Type type)
	{
		return cache.GetOrAdd(type, (Type key) => type.GetProperties().Where((PropertyInfo p) => p.GetIndexParameters().Length == 0 && p.GetGetMethod(ConstantTable.fi(1) != 0) != null).Select(delegate(PropertyInfo property)
		{
			Type declaringType = property.DeclaringType;
			Type propertyType = property.PropertyType;
			if (declaringType.IsValueType || property.GetGetMethod(ConstantTable.fi(1) != 0).IsStatic)
			{
				// Struct and static getters do not bind to Func<TClass, TResult>, so read them through reflection.
				return new PropertyAccessor
				{
					Name = property.Name,
					Getter = (object a) => property.GetValue(a, null)
				};
			}
			// Binds the getter as an open instance delegate Func<declaring, property> and closes
			// CallInnerDelegate over the same two types, invoked statically with a null target, to
			// wrap it with an object cast.
			Delegate typedGetter = Delegate.CreateDelegate(typeof(Func<, >).MakeGenericType(declaringType, propertyType), property.GetGetMethod(ConstantTable.fi(1) != 0));
			Func<object, object> untypedGetter = (Func<object, object>)callInnerDelegateMethod.MakeGenericMethod(declaringType, propertyType).Invoke(null, new object[] { typedGetter });
			return new PropertyAccessor
			{
				Name = property.Name,
				Getter = untypedGetter
			};
		}).ToArray());
	}

	private static Func<object, object> CallInnerDelegate<TClass, TResult>(Func<TClass, TResult> deleg)
	{
		// The cast throws InvalidCastException if the argument is not a TClass.
		return (object a) => deleg((TClass)a);
	}
}
