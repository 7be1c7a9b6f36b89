// Host stand-in: one RealProxy that lets a plain C# object stand for a host COM interface (EnvDTE, CommandBars, VS services).
// Each interface call (get_X, set_X, add_X, methods) goes to the same-named public member of the plain object;
// a member not written yet answers NotImplementedException, so the stand-in grows member by member.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace Host
{
    /// <summary>The interfaces a plain host object stands for (besides the one it is first handed out as).</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AsAttribute : Attribute { public Type[] Types; public AsAttribute(params Type[] types) { Types = types; } }

    public sealed class Fwd : RealProxy, IRemotingTypeInfo
    {
        static readonly ConditionalWeakTable<object, Fwd> proxies = new ConditionalWeakTable<object, Fwd>();
        readonly List<Type> types = new List<Type>();
        public object Target { get; }

        Fwd(object target, Type type) : base(type) { Target = target; types.Add(type); types.AddRange(target.GetType().GetCustomAttribute<AsAttribute>()?.Types ?? new Type[0]); }

        /// <summary>The one proxy of <paramref name="target"/>, castable to <paramref name="type"/> and to the types of its [As].</summary>
        public static object Wrap(object target, Type type = null)
        {
            if (target == null || RemotingServices.IsTransparentProxy(target)) return target;
            if (type == null || !type.IsInterface) type = target.GetType().GetCustomAttribute<AsAttribute>()?.Types[0];
            if (type == null || type.IsInstanceOfType(target)) return target;
            var f = proxies.GetValue(target, t => new Fwd(t, type));
            if (!f.types.Contains(type)) f.types.Add(type);
            return f.GetTransparentProxy();
        }
        public static T Wrap<T>(object target) => (T)Wrap(target, typeof(T));
        /// <summary>The plain object behind a proxy (or the object itself).</summary>
        public static object Plain(object o) => o != null && RemotingServices.IsTransparentProxy(o) && RemotingServices.GetRealProxy(o) is Fwd f ? f.Target : o;

        public string TypeName { get => Target.GetType().FullName; set { } }
        public bool CanCastTo(Type t, object o) => types.Any(t.IsAssignableFrom) || t.IsInstanceOfType(Target);

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            var im = (MethodInfo)call.MethodBase;
            var args = call.Args.ToArray();
            try
            {
                object ret;
                if (im.DeclaringType == typeof(object))
                    ret = im.Name == "Equals" ? Equals(Target, Plain(args[0])) : im.Invoke(Target, args);
                else
                {
                    var m = Target.GetType().GetMethods().FirstOrDefault(x => x.Name == im.Name && Fits(x.GetParameters(), args));
                    if (m == null) return new ReturnMessage(new NotImplementedException("host stand-in: " + Target.GetType().Name + "." + im.Name), call);
                    var ps = m.GetParameters();
                    for (int i = 0; i < args.Length; i++)
                        if (args[i] == Missing.Value) args[i] = null;
                        else if (!ps[i].ParameterType.IsInterface) args[i] = Plain(args[i]);
                    ret = m.Invoke(Target, args);
                    var ips = im.GetParameters();
                    for (int i = 0; i < args.Length; i++)
                        if (ips[i].ParameterType.IsByRef) args[i] = Wrap(args[i], ips[i].ParameterType.GetElementType());
                }
                return new ReturnMessage(im.ReturnType == typeof(void) ? null : Wrap(ret, im.ReturnType), args, args.Length, call.LogicalCallContext, call);
            }
            catch (TargetInvocationException e) { return new ReturnMessage(e.InnerException, call); }
        }

        static bool Fits(ParameterInfo[] ps, object[] args)
        {
            if (ps.Length != args.Length) return false;
            for (int i = 0; i < ps.Length; i++)
            {
                var t = ps[i].ParameterType.IsByRef ? ps[i].ParameterType.GetElementType() : ps[i].ParameterType;
                if (args[i] != null && !t.IsInstanceOfType(args[i]) && !t.IsInstanceOfType(Plain(args[i]))) return false;
            }
            return true;
        }
    }
}
