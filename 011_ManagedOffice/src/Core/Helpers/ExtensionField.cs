using System.Runtime.CompilerServices;

namespace ManagedOffice
{
    /// <summary>
    /// Defines a field that can keep per-object data even for objects without such field. The advantage over
    /// keeping the field in an object's type itself is that you can associate additional data to an object
    /// after its creation.
    /// </summary>
    public class ExtensionField<TOwner, T> where TOwner : class
    {
        private readonly ConditionalWeakTable<TOwner, StrongBox<T>> _store = 
            new ConditionalWeakTable<TOwner, StrongBox<T>>();

        /// <summary>
        /// Gets the value for an object. If no value was stored, returns the default value of the property.
        /// </summary>
        public T GetValue(TOwner obj)
        {
            StrongBox<T> value;
            return _store.TryGetValue(obj, out value) ? value.Value : default(T);
        }

        /// <summary>
        /// Sets the value for an object.
        /// </summary>
        public void SetValue(TOwner obj, T value)
        {
            _store.GetOrCreateValue(obj).Value = value;
        }
    }
}
