// The runtime's reference holder (fidl::Ref<T> of the C++ runtime); the garbage collector frees what it holds.
namespace fidlgen.fidl
{
    /// <summary>
    /// Only holds the object: it never calls AddRef or Release on it.
    /// </summary>
    public class Ref<T> where T : IObject
    {
        private readonly T m_object;

        public Ref(T obj)
        {
            m_object = obj;
        }

        public T get()
        {
            return m_object;
        }
    }

    public static class RefHelper
    {
        public static Ref<T> MakeRef<T>(T obj) where T : IObject
        {
            return new Ref<T>(obj);
        }
    }
}
