using System;
using System.Collections.Generic;

namespace MelmeFen.Utils
{
    /// <summary>
    /// Can be used with using block to create a memento of a property, and restore the original property value when an object is disposed, even if an exception occurs. 
    /// Alternatively, you can create an instance directly, and dispose it when the scope is exited. 
    /// The constructor stores a copy of the target property value and sets the desired value. 
    /// The stored value is restored when an instance of the memento is disposed.
    /// </summary>
    /// <example>
    /// // media element will restore its volume when this memento is disposed.
    /// using (PropertyMemento.Create(media, m => m.Volume, (m, v) => m.Volume = v, 0.0)
    /// {
    ///     // temporarily play at lower volume
    ///     media.Volume = Config.PreviewVolume;
    ///     media.Play();
    ///
    ///     // wait ten seconds before playing next sound.
    ///     await Task.Delay(TimeSpan.FromSeconds(10)).ConfigureAwait(false);
    /// }
    /// </example>
    /// <typeparam name="TObject"></typeparam>
    /// <typeparam name="TProperty"></typeparam>
    /// <seealso cref="System.IDisposable" />
    public class PropertyMemento<TObject, TProperty> : IDisposable where TObject : class
    {
        private TObject _obj;

        private Action<TObject, TProperty> _setter;

        private TProperty _originalValue;


        public PropertyMemento(TObject obj, Func<TObject, TProperty> getter, Action<TObject, TProperty> setter, TProperty desiredValue)
        {
            var currentValue = getter(obj);

            if (EqualityComparer<TProperty>.Default.Equals(currentValue, desiredValue))
            {
                // do not create a memento if it will be noop.
                return;
            }

            _obj             = obj;
            _setter          = setter;
            _originalValue   = currentValue;

            setter(obj, desiredValue);
        }

        /// <summary>
        /// Restores the property to its original value when an instance is disposed.
        /// </summary>
        public void Dispose()
        {
            if (_obj != null)
            {
                _setter(_obj, _originalValue);
                _obj             = default;
                _setter          = null;
                _originalValue   = default;
            }
        }
    }

    /// <summary>
    /// Provides a convenient way to expose the generic <see cref="PropertyMemento{TObject,TProperty}"/> without specifying the property type.
    /// </summary>
    public static class PropertyMemento
    {
        /// <summary>
        /// Creates a <see cref="PropertyMemento{TObject,TProperty}" />.
        /// </summary>
        /// <typeparam name="TObject"></typeparam>
        /// <typeparam name="TProperty"></typeparam>
        /// <param name="obj">The object containing the original value.</param>
        /// <param name="getter">The function to get the original value.</param>
        /// <param name="setter">The function to reset the original value.</param>
        /// <param name="desiredValue">The value to set to.</param>
        /// <returns></returns>
        public static PropertyMemento<TObject, TProperty> Create<TObject, TProperty>(TObject obj, Func<TObject, TProperty> getter, Action<TObject, TProperty> setter, TProperty desiredValue) where TObject: class
        {
            return new PropertyMemento<TObject, TProperty>(obj,getter, setter, desiredValue);
        }
    }
}
