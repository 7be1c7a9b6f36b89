/*
 * A custom PostSharp serializer for ExceptionAndTraceAspect that writes its three string fields
 * under resource-string keys and reads them back. CreateInstance builds the empty aspect through
 * the protected constructor, and DeserializeFields then fills it.
 */
using System;
using PostSharp.Serialization;

public partial class ExceptionAndTraceAspect {
    public class ExceptionAndTraceSerializer : ReferenceTypeSerializer {
		public override void SerializeObject(object instance, IArgumentsWriter writer, IArgumentsWriter context) {
            var aspect = (ExceptionAndTraceAspect)instance;
            context.SetValue(ResourceStringLoader.GetString(22725), aspect.methodName, ResourceStringLoader.GetString(22738));
			context.SetValue(ResourceStringLoader.GetString(22674), aspect.fullMethodName, ResourceStringLoader.GetString(22738));
			// When serialized at build time, before RuntimeInitialize and any OnEntry,
			// fullMethodName and argumentsText are still null.
			context.SetValue(ResourceStringLoader.GetString(22715), aspect.argumentsText, ResourceStringLoader.GetString(22738));
		}
		public override void DeserializeFields(object instance, IArgumentsReader reader) {
            var aspect = (ExceptionAndTraceAspect)instance;
			aspect.methodName = reader.GetValue<string>(ResourceStringLoader.GetString(18245), ResourceStringLoader.GetString(18258));
            aspect.fullMethodName = reader.GetValue<string>(ResourceStringLoader.GetString(18194), ResourceStringLoader.GetString(18258));
			aspect.argumentsText = reader.GetValue<string>(ResourceStringLoader.GetString(18235), ResourceStringLoader.GetString(18258));
		}
		public override object CreateInstance(Type instanceType, IArgumentsReader context) {
			// The null context is ignored by the protected constructor; the fields stay null until
			// DeserializeFields runs.
			return new ExceptionAndTraceAspect((PortableFormatterConstructorContext)null);
		}
	}
}
