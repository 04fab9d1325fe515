/*
 * Keeps named configuration profiles in a SQLite table Element, one row per profile, section and
 * key, with each element's value stored as DataContract XML of an ANY. Public operations map onto
 * a caller-given name or the fixed profile names "Default", "Application" and
 * "DefaultApplication". Reads fall back through LoadDefault, which renames the copy it loads and
 * faults when that default has no rows. Each Load or Store opens its own connection through Open,
 * which first creates the table if it is missing. Store replaces all of a profile's rows inside
 * one transaction, and SQLite errors come back as DataBaseException faults naming the profile,
 * section and key in progress.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.ServiceModel;
using InfoWorld.HL7.ITS;
using Mono.Data.Sqlite;
using ConfigurationService.DataContracts;
using ConfigurationService.FaultContracts;
using ConfigurationService.ServiceContracts;

namespace ConfigurationService.ServiceImplementation
{
    /// <summary>
    /// ServiceHost given an object instance requires Single mode; the only instance state is the
    /// readonly connection string, so concurrent calls share nothing else.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class ConfigurationService : IConfigurationService
    {
        /// <summary>
        /// ECRSetting is listed as a known type so that values of that type can be written and read
        /// back as ANY; ST and INT are declared known on ANY itself.
        /// </summary>
        private static readonly DataContractSerializer valueSerializer =
            new DataContractSerializer(typeof(ANY), new[] { typeof(ECRSetting) });

        private readonly string connectionString;

        public ConfigurationService(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public Configuration GetProfile(string userName)
        {
            // Load returns null when the name has no rows; the Default profile is then returned
            // renamed, so asking for "x" yields Default's sections with Name "x".
            return Load(userName) ?? LoadDefault("Default", userName);
        }

        public Configuration GetUserProfile(string userName, string domainId)
        {
            return GetProfile(domainId + "\\" + userName);
        }

        public Configuration GetDefaultProfile()
        {
            return LoadDefault("Default", "Default");
        }

        public Configuration GetApplicationSettings(string domainId)
        {
            // The whole application configuration (or its default) is loaded, then cut down to the
            // one section named domainId.
            Configuration config = GetApplicationConfiguration();
            Dictionary<string, Element> section;
            bool found = config.SectionList.TryGetValue(domainId, out section);
            // The section was taken out before Clear, so it survives; an unknown domain returns an
            // empty SectionList, not null or a fault.
            config.SectionList.Clear();
            if (found)
            {
                config.SectionList.Add(domainId, section);
            }
            return config;
        }

        public Configuration GetApplicationConfiguration()
        {
            // On fallback the result keeps the Name "DefaultApplication".
            return Load("Application") ?? GetDefaultApplicationConfiguration();
        }

        public Configuration GetDefaultApplicationConfiguration()
        {
            return LoadDefault("DefaultApplication", "DefaultApplication");
        }

        public void SetProfile(Configuration config)
        {
            Store(config.Name, config);
        }

        public void SetDefaultProfile(Configuration config)
        {
            // Stored under "Default" whatever config.Name says; each later load renames it.
            Store("Default", config);
        }

        public void SetApplicationConfiguration(Configuration config)
        {
            Store("Application", config);
        }

        public void SetDefaultAplicationProfile(Configuration config)
        {
            Store("DefaultApplication", config);
        }

        public Configuration ResetProfile(string profileName)
        {
            // LoadDefault faults before anything is deleted when no default exists; otherwise the
            // copy, renamed to profileName, replaces that profile and is returned.
            return Store(profileName, LoadDefault("Default", profileName));
        }

        public Configuration RestoreApplicationConfiguration()
        {
            return Store("Application", LoadDefault("DefaultApplication", "Application"));
        }

        /// <summary>
        /// profileName selects the rows to read; name only becomes the Name of the returned copy.
        /// </summary>
        private Configuration LoadDefault(string profileName, string name)
        {
            Configuration config = Load(profileName);
            if (config == null)
            {
                string message = "No configuration is stored under " + profileName;
                throw new FaultException<DefaultConfigException>(new DefaultConfigException(profileName, message), message);
            }
            config.Name = name;
            return config;
        }

        private Configuration Load(string profileName)
        {
            // Declared outside the try so the fault can report the row being read; both stay null
            // if the failure comes before the first row.
            string section = null;
            string key = null;
            try
            {
                using (SqliteConnection connection = Open())
                using (SqliteDataReader reader = Command(connection, "SELECT * FROM Element WHERE ProfileName = @p0", profileName).ExecuteReader())
                {
                    Configuration config = new Configuration { Name = profileName };
                    while (reader.Read())
                    {
                        // Column indexes follow the CREATE TABLE order in Open: 1 Section, 2 Key,
                        // 3 Order, 4 FriendlyName, 5 Value.
                        section = reader.GetString(1);
                        key = reader.GetString(2);
                        if (!config.SectionList.ContainsKey(section))
                        {
                            config.SectionList.Add(section, new Dictionary<string, Element>());
                        }
                        ANY value = (ANY)valueSerializer.ReadObject(new MemoryStream((byte[])reader[5]));
                        // A NULL FriendlyName column becomes null through the "as" cast; the
                        // table's primary key keeps keys unique within a section.
                        config.SectionList[section].Add(key, new Element { Key = key, Order = reader.GetInt32(3), FriendlyName = reader[4] as string, Value = value });
                    }
                    // A profile with no rows reads as missing, which is what triggers the default
                    // fallbacks.
                    return config.SectionList.Count == 0 ? null : config;
                }
            }
            catch (SqliteException e)
            {
                throw DataBaseFault(profileName, section, key, e);
            }
        }

        /// <summary>
        /// Deletes every row of the profile, then inserts the config's elements, so sections not in
        /// config disappear; if an insert throws, the transaction is disposed uncommitted and the
        /// old rows stay.
        /// </summary>
        private Configuration Store(string profileName, Configuration config)
        {
            string section = null;
            string key = null;
            try
            {
                using (SqliteConnection connection = Open())
                using (SqliteTransaction transaction = connection.BeginTransaction())
                {
                    Command(connection, "DELETE FROM Element WHERE ProfileName = @p0", profileName).ExecuteNonQuery();
                    foreach (KeyValuePair<string, Dictionary<string, Element>> sectionEntry in config.SectionList)
                    {
                        section = sectionEntry.Key;
                        foreach (KeyValuePair<string, Element> elementEntry in sectionEntry.Value)
                        {
                            key = elementEntry.Key;
                            MemoryStream value = new MemoryStream();
                            valueSerializer.WriteObject(value, elementEntry.Value.Value);
                            // Values bind positionally to the table's column order, ending with
                            // the serialized bytes.
                            Command(connection, "INSERT INTO Element VALUES (@p0, @p1, @p2, @p3, @p4, @p5)",
                                profileName, section, key, elementEntry.Value.Order, elementEntry.Value.FriendlyName, value.ToArray()).ExecuteNonQuery();
                        }
                    }
                    transaction.Commit();
                    return config;
                }
            }
            catch (SqliteException e)
            {
                throw DataBaseFault(profileName, section, key, e);
            }
        }

        /// <summary>
        /// Opens a new connection per call and ensures the table exists, so a fresh database file
        /// needs no setup; the caller disposes the connection.
        /// </summary>
        private SqliteConnection Open()
        {
            SqliteConnection connection = new SqliteConnection(connectionString);
            connection.Open();
            Command(connection, "CREATE TABLE IF NOT EXISTS Element (ProfileName, Section, Key, [Order], FriendlyName, Value, PRIMARY KEY (ProfileName, Section, Key))").ExecuteNonQuery();
            return connection;
        }

        private static SqliteCommand Command(SqliteConnection connection, string text, params object[] values)
        {
            SqliteCommand command = new SqliteCommand(text, connection);
            for (int i = 0; i < values.Length; i++)
            {
                command.Parameters.AddWithValue("@p" + i, values[i]);
            }
            return command;
        }

        private static FaultException<DataBaseException> DataBaseFault(string profileName, string section, string key, SqliteException e)
        {
            return new FaultException<DataBaseException>(new DataBaseException { ProfileName = profileName, Section = section, Key = key, Message = e.Message }, e.Message);
        }
    }
}
