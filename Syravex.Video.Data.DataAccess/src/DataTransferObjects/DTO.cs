using System;
using System.Collections.Generic;
using System.Data;

namespace Syravex.Video.Data.DataAccess.DataTransferObjects
{
    /// <summary>
    /// A row of a query as an object: each property marked with <see cref="DTOFieldAttribute"/>
    /// is read from the column it names.
    /// </summary>
    [Serializable]
    public abstract class DTO
    {
        /// <summary>
        /// Sets the mapped properties from the current row of <paramref name="reader"/>. A
        /// property whose column the query does not return keeps its value.
        /// </summary>
        public void Fill(IDataReader reader)
        {
            Fill(reader, DTOTypeSchema.Get(GetType()).Fields);
        }

        internal void Fill(IDataReader reader, IList<DTOField> fields)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            Dictionary<string, int> ordinals = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < reader.FieldCount; i++)
            {
                string name = reader.GetName(i);
                if (!ordinals.ContainsKey(name))
                {
                    ordinals.Add(name, i);
                }
            }

            foreach (DTOField field in fields)
            {
                int ordinal;
                if (ordinals.TryGetValue(field.ColumnName, out ordinal))
                {
                    field.SetValue(this, reader.GetValue(ordinal));
                }
            }
        }
    }
}
