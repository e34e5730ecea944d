// Finds the generated proxy class of an interface, maps interface GUIDs to the generated InterfaceId, and serves the runtime's version.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace fidlgen.fidl
{
    public static class ProxyHelper
    {
        // Service under which every middleware offers its fidl.IVersionInfo.
        public static readonly Guid InfoServiceGuid = new Guid("2006D8E4-6035-4EC8-A2DD-BF5D71B9C19A");

        /// <summary>
        /// The value VersionInfo.GetVersion hands out, which IVersionInfoStub sends as five bytes.
        /// </summary>
        private static readonly IVersion RuntimeVersion = new IVersion { product = 0, major = 1, minor = 0, patch = 0, communication = 1 };

        // InterfaceId names the interface: Interface__series_a__pc__model__IBlock is fidlgen.series_a.pc.model.IBlock.
        private static readonly Dictionary<Guid, InterfaceId> InterfaceIds = Enum.GetValues(typeof(InterfaceId)).Cast<InterfaceId>()
            .Select(id => new { id, type = InterfaceType(id) })
            .Where(x => x.type != null)
            .ToDictionary(x => x.type.GUID, x => x.id);

        // The generated proxies: each derives from Proxy and implements one FIDL interface.
        private static readonly Dictionary<Guid, ConstructorInfo> ProxyConstructors = typeof(Proxy).Assembly.GetTypes()
            .Where(t => t.IsSubclassOf(typeof(Proxy)) && !t.IsAbstract)
            .SelectMany(t => t.GetInterfaces().Where(i => i != typeof(IObject) && typeof(IObject).IsAssignableFrom(i)), (t, i) => new { i.GUID, ctor = t.GetConstructor(new[] { typeof(Middleware), typeof(ulong) }) })
            .Where(x => x.ctor != null)
            .GroupBy(x => x.GUID)
            .ToDictionary(g => g.Key, g => g.First().ctor);

        /// <summary>
        /// Strips the "Interface__" prefix, turns each "__" into a dot and looks the name up under
        /// "fidlgen."; names without the prefix or without a matching type give null, and the
        /// InterfaceIds initializer drops them. InterfaceIObject is handled first because its name
        /// lacks the prefix.
        /// </summary>
        private static Type InterfaceType(InterfaceId id)
        {
            const string prefix = "Interface__";
            var name = id.ToString();

            if (id == InterfaceId.InterfaceIObject)
            {
                return typeof(IObject);
            }

            return name.StartsWith(prefix) ? typeof(IObject).Assembly.GetType("fidlgen." + name.Substring(prefix.Length).Replace("__", ".")) : null;
        }

        public static InterfaceId InterfaceIdFromGuid(Guid interfaceGuid)
        {
            // Unknown GUIDs map to InterfaceId.None rather than throwing.
            return InterfaceIds.TryGetValue(interfaceGuid, out var id) ? id : InterfaceId.None;
        }

        // Object id 0 stands for no object.
        public static IObject CreateProxy(Middleware middleware, Guid interfaceGuid, ulong objectId)
        {
            IObject proxy = null;

            if (objectId != 0)
            {
                // A plain IObject gets the base Proxy, since ProxyConstructors leaves IObject
                // itself out.
                if (interfaceGuid == typeof(IObject).GUID)
                {
                    proxy = new Proxy(middleware, objectId);
                }
                else if (ProxyConstructors.TryGetValue(interfaceGuid, out var ctor))
                {
                    // Invokes the (Middleware, ulong) constructor found when the class was first
                    // used, such as ICalibrationManagerProxy for the GUID of ICalibrationManager;
                    // where several proxy classes implement one interface, the first one found
                    // wins.
                    proxy = (IObject)ctor.Invoke(new object[] { middleware, objectId });
                }
            }

            // The new proxy gets one AddRef on behalf of the caller; a null result, for id 0 or an
            // unknown GUID, skips it.
            proxy?.AddRef();
            return proxy;
        }

        public static _Interface CreateProxy<_Interface>(Middleware middleware, ulong objectId) where _Interface : IObject
        {
            return (_Interface)CreateProxy(middleware, typeof(_Interface).GUID, objectId);
        }

        public static void RegisterFidlVersionObject(Middleware middleware)
        {
            // VersionInfo is a StaticIObject, so AddRef and Release on it always return 1 whatever
            // callers do.
            middleware.RegisterObject(new VersionInfo(), InfoServiceGuid);
        }

        private class VersionInfo : StaticIObject, IVersionInfo
        {
            public Status GetVersion(out IVersion version)
            {
                version = RuntimeVersion;
                return Status.Ok;
            }
        }
    }
}
