/*
 * Each test hosts its own service over BasicHttpBinding at a unique localhost address, backed by a
 * SQLite file named by a GUID in the temp folder, and calls it through a WCF channel, so data
 * crosses serialization as for a real client. Dispose closes the host and deletes the file. Config
 * builds a profile holding one "Color" element whose value is an ST, and Text reads that string
 * back from the "View" section. The tests cover replacement on store, default fallback and its
 * fault, domain account names, reset and restore, an ECRSetting round trip, section filtering and
 * database faults.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using InfoWorld.HL7.ITS;
using Xunit;
using ConfigurationService.DataContracts;
using ConfigurationService.FaultContracts;
using ConfigurationService.ServiceContracts;

namespace ConfigurationService.Tests
{
    public class ConfigurationServiceTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new class instance per test, so each test gets its own database file.
        /// </summary>
        private readonly string databasePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
        private ServiceHost host;

        private IConfigurationService Start(string connectionString = null)
        {
            // The GUID path keeps hosts on the shared port 8732 apart.
            Uri address = new Uri("http://localhost:8732/" + Guid.NewGuid());
            host = new ServiceHost(new ServiceImplementation.ConfigurationService(connectionString ?? "Data Source=" + databasePath), address);
            host.AddServiceEndpoint(typeof(IConfigurationService), new BasicHttpBinding(), "");
            host.Open();
            return ChannelFactory<IConfigurationService>.CreateChannel(new BasicHttpBinding(), new EndpointAddress(address));
        }

        public void Dispose()
        {
            host.Close();
            File.Delete(databasePath);
        }

        private static Configuration Config(string name, string text, string section = "View")
        {
            Configuration config = new Configuration { Name = name };
            config.SectionList.Add(section, new Dictionary<string, Element>());
            // Order and FriendlyName hold non-default values so the tests can see they survive
            // storage.
            config.SectionList[section].Add("Color", new Element { Key = "Color", Order = 2, FriendlyName = "Colour", Value = new ST { Value = text } });
            return config;
        }

        private static string Text(Configuration config)
        {
            // Throws unless the config has a "View" section with a "Color" element whose value is
            // an ST.
            return ((ST)config.SectionList["View"]["Color"].Value).Value;
        }

        [Fact]
        public void SetProfileReplacesWhatTheNameHeldAndGetProfileReadsItBack()
        {
            IConfigurationService client = Start();
            // The first store uses section "Old"; the second under the same name must remove it,
            // which the check on the section keys proves.
            client.SetProfile(Config("alice", "red", "Old"));
            client.SetProfile(Config("alice", "blue"));

            Configuration profile = client.GetProfile("alice");
            Element element = profile.SectionList["View"]["Color"];
            Assert.Equal(new[] { "View" }, profile.SectionList.Keys);
            Assert.Equal(2, element.Order);
            Assert.Equal("Colour", element.FriendlyName);
            Assert.Equal("blue", Text(profile));
        }

        [Fact]
        public void GetProfileFallsBackToTheDefaultAndFaultsWhenThereIsNone()
        {
            IConfigurationService client = Start();
            // With no default stored, the fault names "Default", the profile that was looked for,
            // not the requested one.
            Assert.Equal("Default", Assert.Throws<FaultException<DefaultConfigException>>(() => client.GetProfile("bob")).Detail.ProfileName);
            // The name "template" is ignored: the config is stored under "Default" and renamed on
            // load.
            client.SetDefaultProfile(Config("template", "grey"));

            Configuration profile = client.GetProfile("bob");
            Assert.Equal("bob", profile.Name);
            Assert.Equal("grey", Text(profile));
        }

        [Fact]
        public void GetUserProfileReadsTheDomainAccount()
        {
            IConfigurationService client = Start();
            client.SetProfile(Config("CORP\\alice", "green"));

            Assert.Equal("green", Text(client.GetUserProfile("alice", "CORP")));
        }

        [Fact]
        public void ResetProfileStoresTheDefaultUnderTheProfile()
        {
            IConfigurationService client = Start();
            client.SetDefaultProfile(Config("Default", "grey"));
            client.SetProfile(Config("alice", "red"));

            // The returned copy carries the reset profile's name, not "Default".
            Assert.Equal("alice", client.ResetProfile("alice").Name);
            Assert.Equal("grey", Text(client.GetProfile("alice")));
        }

        [Fact]
        public void ApplicationConfigurationRoundTripsAnEcrSetting()
        {
            IConfigurationService client = Start();
            Configuration config = Config("Application", null);
            // An ECRSetting value must pass both the WCF channel and the stored DataContract XML.
            config.SectionList["View"]["Color"].Value = new ECRSetting { Port = new ST { Value = "COM1" }, Baud = new INT { Value = 9600 } };
            client.SetApplicationConfiguration(config);

            ECRSetting setting = Assert.IsType<ECRSetting>(client.GetApplicationConfiguration().SectionList["View"]["Color"].Value);
            Assert.Equal("COM1", setting.Port.Value);
            Assert.Equal(9600, setting.Baud.Value);
        }

        [Fact]
        public void GetApplicationSettingsKeepsOnlyTheDomainSection()
        {
            IConfigurationService client = Start();
            Configuration config = Config("Application", "p1", "CORP");
            // The second section reuses the "View" element dictionary of another config under the
            // name "LAB".
            config.SectionList.Add("LAB", Config("Application", "p2").SectionList["View"]);
            client.SetApplicationConfiguration(config);

            Assert.Equal(new[] { "CORP" }, client.GetApplicationSettings("CORP").SectionList.Keys);
            // An unknown domain yields an empty section list rather than a fault.
            Assert.Empty(client.GetApplicationSettings("NONE").SectionList);
        }

        [Fact]
        public void RestoreApplicationConfigurationStoresTheDefault()
        {
            IConfigurationService client = Start();
            client.SetDefaultAplicationProfile(Config("DefaultApplication", "p0"));
            // No "Application" profile exists yet, so the read falls back to the application
            // default.
            Assert.Equal("p0", Text(client.GetApplicationConfiguration()));
            client.SetApplicationConfiguration(Config("Application", "p1"));

            Assert.Equal("p0", Text(client.RestoreApplicationConfiguration()));
            Assert.Equal("p0", Text(client.GetApplicationConfiguration()));
        }

        [Fact]
        public void DatabaseErrorsBecomeDataBaseExceptionFaults()
        {
            // The data source sits under the temp file path used as a directory, which does not
            // exist, so opening the database fails.
            IConfigurationService client = Start("Data Source=" + Path.Combine(databasePath, "Configuration.db"));

            // The failure happens in Open before any section is read, so the fault carries only
            // the profile name.
            Assert.Equal("alice", Assert.Throws<FaultException<DataBaseException>>(() => client.SetProfile(Config("alice", "red"))).Detail.ProfileName);
        }
    }
}
