// Base of objects that live as long as their owner (channels, callbacks): AddRef/Release do not count.
using System;

namespace fidlgen.fidl
{
    public abstract class StaticIObject : IObject
    {
        /// <summary>
        /// Always 1, because the owner decides the lifetime: no count is kept and Release never
        /// frees anything.
        /// </summary>
        public ulong AddRef()
        {
            return 1;
        }

        public ulong Release()
        {
            return 1;
        }

        public Status QueryInterface(Guid requestedInterface, out IObject iface)
        {
            // Interface lookup is the same as for counted objects; only the counting differs.
            return DynamicIObject.QueryThis(this, requestedInterface, out iface);
        }
    }
}
