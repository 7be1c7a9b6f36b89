/*
 * Builds and caches, per type, an array of name-and-getter pairs that read a property from an
 * untyped object. For instance properties of reference types with a getter, an open-instance typed
 * delegate is wrapped through the generic CallInnerDelegate, which is located by reflection.
 * Static, write-only and indexed properties, and properties declared on value types, fall back to
 * PropertyInfo.GetValue. Arrays are stored in a ConcurrentDictionary, so later lookups for the
 * same type return the same array.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;

public class PropertyAccessor {
	private static readonly System.Collections.Concurrent.ConcurrentDictionary<System.Type, PropertyAccessor[]> cache = new System.Collections.Concurrent.ConcurrentDictionary<System.Type, PropertyAccessor[]>();
	/// <summary>
	/// The method found here is made generic per property in CreateAccessor, which is how a typed
	/// delegate is wrapped without its types being known at compile time.
	/// </summary>
	private static readonly System.Reflection.MethodInfo callInnerDelegateMethod = typeof(PropertyAccessor).GetMethod(StringVault.LookupString(7224), (System.Reflection.BindingFlags)IntDecoder.fi(125));
	private string name;
	private System.Func<object, object> getter;
	public string Name {
		get {
			return this.name;
		}
		set {
			this.name = value;
		}
	}
	public System.Func<object, object> Getter {
		get {
			return this.getter;
		}
		set {
			this.getter = value;
		}
	}
	/// <summary>
	/// GetOrAdd may run the factory more than once under concurrent first calls for a type, but
	/// only one array is stored and returned to every caller.
	/// </summary>
	public static PropertyAccessor[] GetProperties(System.Type type) {
		PropertyAccessor.TypePropertyLoader loader = new PropertyAccessor.TypePropertyLoader();
		loader.targetType = type;
		return cache.GetOrAdd(loader.targetType, new System.Func<System.Type, PropertyAccessor[]>(loader.LoadAccessors));
	}

	/// <summary>
	/// Example: for Func&lt;Foo, int&gt; the result casts its object argument to Foo, calls the
	/// getter and boxes the int. A wrong object type throws InvalidCastException.
	/// </summary>
	private static System.Func<object, object> CallInnerDelegate<TClass, TResult>(System.Func<TClass, TResult> deleg) {
		return new System.Func<object, object>(new PropertyAccessor.DelegateInvoker<TClass, TResult>() {
			target = deleg
		}.InvokeAsObject);
	}
	[System.Serializable]
	private sealed class PropertyMapper {
		public static readonly PropertyAccessor.PropertyMapper Instance = new PropertyAccessor.PropertyMapper();
		/// <summary>
		/// Built on first use in LoadAccessors and reused for every later type.
		/// </summary>
		public static System.Func<System.Reflection.PropertyInfo, PropertyAccessor> selector;
		internal PropertyAccessor CreateAccessor(System.Reflection.PropertyInfo property) {
			System.Reflection.MethodInfo getMethod = property.GetGetMethod(true);
			System.Type declaringType = property.DeclaringType;
			System.Type propertyType = property.PropertyType;
			// Binding an open-instance getter to Func<Declaring, Property> needs an instance
			// getter. A static or write-only property leaves no such method to bind, so those,
			// indexers and getters on value types are read through reflection instead.
			if (getMethod == null || getMethod.IsStatic || declaringType.IsValueType || property.GetIndexParameters().Length != 0) {
				return new PropertyAccessor() {
					Name = property.Name,
					Getter = new System.Func<object, object>(target => property.GetValue(target, null))
				};
			}
			// Binding the getter with no target makes its first Func parameter the instance, so
			// one delegate serves every object of the declaring type.
			System.Delegate typedGetter = System.Delegate.CreateDelegate(typeof(System.Func<,>).MakeGenericType(new System.Type[] { declaringType, propertyType }), getMethod);
			System.Reflection.MethodInfo invoker = callInnerDelegateMethod.MakeGenericMethod(new System.Type[] { declaringType, propertyType });
			// The generic method is static, so it is invoked with a null target.
			System.Func<object, object> untypedGetter = (System.Func<object, object>)invoker.Invoke(null, new object[] { typedGetter });
			return new PropertyAccessor() {
				Name = property.Name,
				Getter = untypedGetter
			};
		}
	}
	private sealed class TypePropertyLoader {
		public System.Type targetType;
		internal PropertyAccessor[] LoadAccessors(System.Type type) {
			// Uses the captured targetType, which equals the type argument GetOrAdd passes.
			// Type.GetProperties returns public properties only, static ones included, and the
			// static ones take the reflection fallback.
			System.Reflection.PropertyInfo[] properties = targetType.GetProperties();
			System.Func<System.Reflection.PropertyInfo, PropertyAccessor> mapper = PropertyAccessor.PropertyMapper.selector;
			if (mapper == null) {
				mapper = new System.Func<System.Reflection.PropertyInfo, PropertyAccessor>(PropertyAccessor.PropertyMapper.Instance.CreateAccessor);
				PropertyAccessor.PropertyMapper.selector = mapper;
			}
			return System.Linq.Enumerable.ToArray<PropertyAccessor>(System.Linq.Enumerable.Select<System.Reflection.PropertyInfo, PropertyAccessor>((System.Collections.Generic.IEnumerable<System.Reflection.PropertyInfo>)properties, mapper));
		}
	}
	private sealed class DelegateInvoker<TClass, TResult> {
		public System.Func<TClass, TResult> target;
		internal object InvokeAsObject(object value) {
			return target.Invoke((TClass)value);
		}
	}
}
