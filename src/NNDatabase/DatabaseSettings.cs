/*
 * Loads and saves the list of database connections, and the selected name, as XML in one file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace NNDatabase
{
    /// <summary>
    /// The saved databases and the name of the selected one, kept in one XML file.
    /// </summary>
    public class DatabaseSettings
    {
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(DatabaseSettings));

        /// <summary>
        /// Settable so another location can be used, as the tests do; being static, it is not
        /// written to the XML.
        /// </summary>
        public static string FilePath { get; set; } = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "NNInventoryManagement", "Databases.xml");

        public List<DatabaseItem> Databases { get; set; } = new List<DatabaseItem>();

        public string SelectedName { get; set; }

        /// <summary>
        /// Null when no saved database has that name; being get-only, it is not serialized.
        /// </summary>
        public DatabaseItem Selected => Databases.FirstOrDefault(x => x.Name == SelectedName);

        public static DatabaseSettings Load()
        {
            // No file yet gives empty settings.
            if (!File.Exists(FilePath))
                return new DatabaseSettings();

            using (var stream = File.OpenRead(FilePath))
                return (DatabaseSettings)Serializer.Deserialize(stream);
        }

        public void Save()
        {
            // Creates the folder first, because File.Create does not.
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            using (var stream = File.Create(FilePath))
                Serializer.Serialize(stream, this);
        }
    }
}
