/*
 * Maps a model type to one PostgreSQL table through reflection, with SQL built from the property
 * names. Each public method opens its own connection through Open and disposes it when done. Open
 * creates the table if it is missing before any query runs. Command binds a model's ID and
 * properties as parameters named like the columns, so INSERT, UPDATE and DELETE share one binding
 * path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Npgsql;

namespace NNDatabase
{
    /// <summary>
    /// One PostgreSQL table named after the model less "Model", with a column for each of the
    /// model's public properties. The table is created on first use.
    /// </summary>
    public class Table<TModel> where TModel : TableModel, new()
    {
        /// <summary>
        /// Quoted so PostgreSQL keeps the case: PackageModel gives "Package".
        /// </summary>
        private static readonly string Name = "\"" + typeof(TModel).Name.Substring(0, typeof(TModel).Name.Length - "Model".Length) + "\"";

        /// <summary>
        /// ID is left out because it is the SERIAL key, which is read and bound separately.
        /// </summary>
        private static readonly PropertyInfo[] Columns = typeof(TModel).GetProperties().Where(x => x.Name != nameof(TableModel.ID)).ToArray();

        /// <summary>
        /// Column type for each property type; a property of any other type makes the lookup in
        /// Open throw.
        /// </summary>
        private static readonly Dictionary<Type, string> SqlTypes = new Dictionary<Type, string>
        {
            { typeof(string), "TEXT NOT NULL DEFAULT ''" },
            { typeof(int), "INTEGER" },
            { typeof(double), "DOUBLE PRECISION" },
            { typeof(DateTime), "TIMESTAMP" },
        };

        public DatabaseItem Database { get; set; }

        public List<TModel> GetItems()
        {
            var items = new List<TModel>();
            using (var connection = Open())
            using (var reader = Command(connection, $"SELECT * FROM {Name} ORDER BY \"ID\"").ExecuteReader())
            {
                while (reader.Read())
                {
                    // ID is read first because Columns excludes it; each other column is read by
                    // its property's name.
                    var item = new TModel { ID = (int)reader["ID"] };
                    foreach (var column in Columns)
                        column.SetValue(item, reader[column.Name]);

                    items.Add(item);
                }
            }

            return items;
        }

        /// <summary>
        /// Inserts the model whatever its ID, and gives it the new row's ID.
        /// </summary>
        public void AddNew(TModel model)
        {
            // Column names and matching @-parameters, both in Columns order, so each value lines
            // up with its column.
            var names = string.Join(", ", Columns.Select(x => $"\"{x.Name}\""));
            var values = string.Join(", ", Columns.Select(x => "@" + x.Name));
            // RETURNING hands back the serial ID, which is written onto the model so a later
            // SetItem updates instead of inserting.
            using (var connection = Open())
                model.ID = (int)Command(connection, $"INSERT INTO {Name} ({names}) VALUES ({values}) RETURNING \"ID\"", model).ExecuteScalar();
        }

        /// <summary>
        /// Updates the row with the model's ID; a model with no ID yet is inserted.
        /// </summary>
        public void SetItem(TModel model)
        {
            // A new model keeps the default ID 0, so this branch inserts it.
            if (model.ID <= 0)
            {
                AddNew(model);
                return;
            }

            var values = string.Join(", ", Columns.Select(x => $"\"{x.Name}\" = @{x.Name}"));
            using (var connection = Open())
                Command(connection, $"UPDATE {Name} SET {values} WHERE \"ID\" = @ID", model).ExecuteNonQuery();
        }

        public void DeleteItem(TModel model)
        {
            // Deletes by the model's ID alone; a model that was never saved has ID 0 and matches
            // no row.
            using (var connection = Open())
                Command(connection, $"DELETE FROM {Name} WHERE \"ID\" = @ID", model).ExecuteNonQuery();
        }

        /// <summary>
        /// The prefix and the next four-digit number after the largest one in the column among
        /// the values with that prefix: "OTT0001", then "OTT0002".
        /// </summary>
        public string CreateNewRef(string prefix, string column)
        {
            var last = 0;
            using (var connection = Open())
            {
                // The column name goes into the SQL text; the prefix is passed as a parameter.
                var command = Command(connection, $"SELECT \"{column}\" FROM {Name} WHERE starts_with(\"{column}\", @prefix)");
                command.Parameters.AddWithValue("prefix", prefix);
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // The text after the prefix counts only if it parses as an int: with
                        // OTT0001, OTT0009 and OTTX present, last is 9 and the result is OTT0010.
                        if (int.TryParse(reader.GetString(0).Substring(prefix.Length), out var number))
                            last = Math.Max(last, number);
                    }
                }
            }

            // "0000" pads to four digits but does not cut longer numbers: 10000 stays five digits.
            return prefix + (last + 1).ToString("0000");
        }

        private NpgsqlConnection Open()
        {
            var connection = new NpgsqlConnection(Database.ConnectionString);
            connection.Open();
            // CREATE TABLE IF NOT EXISTS runs on every open, so no separate setup step is needed;
            // the caller owns and disposes the returned connection.
            var columns = string.Join(", ", Columns.Select(x => $"\"{x.Name}\" {SqlTypes[x.PropertyType]}"));
            Command(connection, $"CREATE TABLE IF NOT EXISTS {Name} (\"ID\" SERIAL PRIMARY KEY, {columns})").ExecuteNonQuery();
            return connection;
        }

        private static NpgsqlCommand Command(NpgsqlConnection connection, string sql, TModel model = null)
        {
            var command = new NpgsqlCommand(sql, connection);
            if (model != null)
            {
                command.Parameters.AddWithValue("ID", model.ID);
                foreach (var column in Columns)
                    command.Parameters.AddWithValue(column.Name, column.GetValue(model));
            }

            return command;
        }
    }
}
