using System;
using System.Collections.Generic;
using System.Data;

namespace Syravex.Video.Data.DataAccess.DataTransferObjects
{
    /// <summary>
    /// The identity of a <typeparamref name="T"/> read from a row: its key columns only (all of
    /// its columns when none is marked as key). Used to group rows by the object they belong to.
    /// </summary>
    [Serializable]
    public class DTOKey<T> where T : DTO, new()
    {
        /// <summary>
        /// The DTO holding the key values (its other properties keep their defaults).
        /// </summary>
        public T Value { get; private set; }

        /// <summary>
        /// Reads the key columns of <typeparamref name="T"/> from the current row of <paramref name="reader"/>.
        /// </summary>
        public void Fill(IDataReader reader)
        {
            T value = new T();
            value.Fill(reader, DTOTypeSchema.Get(typeof(T)).Keys);
            Value = value;
        }

        /// <summary>
        /// Compares keys by their key values, so rows of the same object give equal keys.
        /// </summary>
        public class EqualityComparer : IEqualityComparer<DTOKey<T>>
        {
            /// <inheritdoc />
            public bool Equals(DTOKey<T> x, DTOKey<T> y)
            {
                if (ReferenceEquals(x, y))
                {
                    return true;
                }
                if (x == null || y == null || x.Value == null || y.Value == null)
                {
                    return x != null && y != null && x.Value == null && y.Value == null;
                }

                foreach (DTOField field in DTOTypeSchema.Get(typeof(T)).Keys)
                {
                    if (!object.Equals(field.Property.GetValue(x.Value, null), field.Property.GetValue(y.Value, null)))
                    {
                        return false;
                    }
                }
                return true;
            }

            /// <inheritdoc />
            public int GetHashCode(DTOKey<T> obj)
            {
                if (obj == null || obj.Value == null)
                {
                    return 0;
                }

                int hash = 17;
                foreach (DTOField field in DTOTypeSchema.Get(typeof(T)).Keys)
                {
                    object value = field.Property.GetValue(obj.Value, null);
                    hash = unchecked(hash * 31 + (value == null ? 0 : value.GetHashCode()));
                }
                return hash;
            }
        }
    }
}
