// Stands in for an object of the display unit's model (IDisplayUnit, IModel, IBatch, IBlock, IReading…): it answers
// the calls named in its table with their out values, and any other call with Status.InvalidMethod.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using fidlgen.fidl;

namespace DisplayUnit
{
    public class Element : DispatchProxy
    {
        private Dictionary<string, Func<object[]>> _answers;

        public static T Create<T>(params (string Method, Func<object[]> Outs)[] answers) where T : IObject
        {
            var element = Create<T, Element>();
            ((Element)(object)element)._answers = answers.ToDictionary(a => a.Method, a => a.Outs);
            return element;
        }

        // An enumerator that hands out the items one by one, then no object.
        public static T Enumerator<T>(IEnumerable<object> items) where T : IObject
        {
            var next = items.ToList().GetEnumerator();
            return Create<T>(("Next", () => new[] { next.MoveNext() ? next.Current : null }));
        }

        protected override object Invoke(MethodInfo method, object[] args)
        {
            switch (method.Name)
            {
                case nameof(IObject.AddRef):
                case nameof(IObject.Release):
                    return 1UL;
                case nameof(IObject.QueryInterface):
                    args[1] = GetType().GetInterfaces().Any(i => i.GUID == (Guid)args[0]) ? this : null;
                    return args[1] != null ? Status.Ok : Status.InvalidType;
            }

            if (!_answers.TryGetValue(method.Name, out var answer))
            {
                var parameters = method.GetParameters();
                for (var i = 0; i < args.Length; i++)
                {
                    var type = parameters[i].ParameterType.GetElementType();
                    args[i] = parameters[i].IsOut && type.IsValueType ? Activator.CreateInstance(type) : args[i];
                }

                return Status.InvalidMethod;
            }

            // the out parameters come last
            var outs = answer();
            Array.Copy(outs, 0, args, args.Length - outs.Length, outs.Length);
            return Status.Ok;
        }
    }
}
