/*
 * Reflection-based row mapper for PostgreSQL through Npgsql. A subclass passes its table and key
 * column. GetData copies the matching row into the public fields. InsertData and UpdateData build
 * their column lists from every public instance field except the key, and bind each field as a
 * parameter named after it. Because an update writes every field, callers load the row before
 * changing only some of them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using Npgsql;

namespace MojoCube.Office
{
    /// <summary>
    /// Maps the public fields of an entity to the same-named columns of its table (names compared
    /// without case). Fields named *Date or Birthday hold timestamps as text: "" is written as NULL
    /// and NULL is read back as "".
    /// </summary>
    public abstract class DataEntity
    {
        private readonly string table;
        private readonly string key;

        protected DataEntity(string table, string key)
        {
            this.table = table;
            this.key = key;
        }

        /// <summary>
        /// Only string fields qualify, so a DateTime-typed field is passed through unchanged.
        /// </summary>
        private static bool IsDate(FieldInfo field)
        {
            return field.FieldType == typeof(string) && (field.Name.EndsWith("Date") || field.Name == "Birthday");
        }

        /// <summary>
        /// The key is left out, so an insert leaves the key to the database and an update never
        /// changes it.
        /// </summary>
        private IEnumerable<FieldInfo> Columns()
        {
            foreach (FieldInfo field in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!string.Equals(field.Name, key, StringComparison.OrdinalIgnoreCase))
                {
                    yield return field;
                }
            }
        }

        private object Value(FieldInfo field)
        {
            object value = field.GetValue(this);
            if (IsDate(field))
            {
                // "" becomes NULL. Any other text goes through DateTime.Parse with the current
                // culture, which throws on text it can't read.
                return string.IsNullOrEmpty((string)value) ? (object)DBNull.Value : DateTime.Parse((string)value);
            }
            // A null non-date field is written as "" rather than NULL.
            return value ?? "";
        }

        private int Execute(string sql, int id, bool withFields)
        {
            using (NpgsqlConnection conn = new NpgsqlConnection(Connection.ConnString()))
            using (NpgsqlCommand cmd = new NpgsqlCommand(sql, conn))
            {
                // DeleteData passes false because its SQL uses only @id.
                if (withFields)
                {
                    foreach (FieldInfo field in Columns())
                    {
                        cmd.Parameters.AddWithValue(field.Name, Value(field));
                    }
                }
                // @id is always bound. InsertData passes 0, and its SQL never refers to it.
                cmd.Parameters.AddWithValue("id", id);
                conn.Open();
                return cmd.ExecuteNonQuery();
            }
        }

        public void GetData(int id)
        {
            using (NpgsqlConnection conn = new NpgsqlConnection(Connection.ConnString()))
            using (NpgsqlCommand cmd = new NpgsqlCommand("select * from " + table + " where " + key + "=@id", conn))
            {
                cmd.Parameters.AddWithValue("id", id);
                conn.Open();
                using (NpgsqlDataReader reader = cmd.ExecuteReader())
                {
                    // When no row matches, every field keeps its current value.
                    if (!reader.Read())
                    {
                        return;
                    }
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        // Columns with no field of the same name, such as extra view columns, are
                        // skipped.
                        FieldInfo field = GetType().GetField(reader.GetName(i),
                            BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                        if (field == null)
                        {
                            continue;
                        }
                        object value = reader.GetValue(i);
                        if (value == DBNull.Value)
                        {
                            // NULL becomes "" for strings and the type's default for value types,
                            // for example 0 for int.
                            value = field.FieldType == typeof(string) ? "" : Activator.CreateInstance(field.FieldType);
                        }
                        else if (field.FieldType == typeof(string))
                        {
                            // Non-string values such as timestamps are turned into text here,
                            // which the edit page then parses with DateTime.Parse.
                            value = value.ToString();
                        }
                        field.SetValue(this, value);
                    }
                }
            }
        }

        public void InsertData()
        {
            List<string> names = new List<string>();
            foreach (FieldInfo field in Columns())
            {
                names.Add(field.Name);
            }
            // For fields Name and Amount1 of table T this builds: insert into T (Name, Amount1)
            // values (@Name, @Amount1).
            Execute("insert into " + table + " (" + string.Join(", ", names) + ") values (@"
                + string.Join(", @", names) + ")", 0, true);
        }

        public void UpdateData(int id)
        {
            List<string> sets = new List<string>();
            foreach (FieldInfo field in Columns())
            {
                sets.Add(field.Name + "=@" + field.Name);
            }
            // For the same fields it builds: update T set Name=@Name, Amount1=@Amount1 where
            // key=@id.
            Execute("update " + table + " set " + string.Join(", ", sets) + " where " + key + "=@id", id, true);
        }

        public void DeleteData(int id)
        {
            // Deletes only the row whose key equals id. When no row matches, nothing is removed.
            Execute("delete from " + table + " where " + key + "=@id", id, false);
        }
    }
}
