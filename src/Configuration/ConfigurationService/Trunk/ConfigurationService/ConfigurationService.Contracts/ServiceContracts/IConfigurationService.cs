/*
 * Declares the WCF operations for reading and writing configurations: by user name, by user name
 * and domain id, default profiles, and application settings. Each call moves a whole
 * Configuration, so a client reads a full set of sections and writes it back in one call.
 * Operations that return a Configuration may fault with DefaultConfigException or
 * DataBaseException, while setters declare only DataBaseException. Operations that handle
 * application settings also register ECRSetting as a known type.
 */
using System.ServiceModel;
using System.Xml.Serialization;
using InfoWorld.HL7.ITS;
using InfoWorld.HL7;
using InfoWorld.HL7.Exception;
using ConfigurationService.DataContracts;
using ConfigurationService.FaultContracts;



namespace ConfigurationService.ServiceContracts
{
    [ServiceContract]
    public interface IConfigurationService
    {

        /// <summary>
        /// Only the fault types listed here reach the client as typed FaultException&lt;T&gt;;
        /// other exceptions do not arrive as these typed faults.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ConfigurationService.FaultContracts.DefaultConfigException))]
        [FaultContract(typeof(ConfigurationService.FaultContracts.DataBaseException))]
        Configuration GetProfile(string userName);
        [OperationContract]
        [FaultContract(typeof(ConfigurationService.FaultContracts.DataBaseException))]
        [FaultContract(typeof(ConfigurationService.FaultContracts.DefaultConfigException))]
        Configuration GetUserProfile(string userName, string domainId);

        [OperationContract]
        [FaultContract(typeof(ConfigurationService.FaultContracts.DataBaseException))]
        [FaultContract(typeof(ConfigurationService.FaultContracts.DefaultConfigException))]
        Configuration GetDefaultProfile();

        /// <summary>
        /// ServiceKnownType lets an ECRSetting in Element.Value be resolved for this operation's
        /// messages, alongside Element's own KnownType.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ConfigurationService.FaultContracts.DataBaseException))]
        [FaultContract(typeof(ConfigurationService.FaultContracts.DefaultConfigException))]
        [ServiceKnownType(typeof(ECRSetting))]
        Configuration GetApplicationSettings(string domainId);

        [OperationContract]
        [FaultContract(typeof(ConfigurationService.FaultContracts.DataBaseException))]
        [FaultContract(typeof(ConfigurationService.FaultContracts.DefaultConfigException))]
        [ServiceKnownType(typeof(ECRSetting))]
        Configuration GetApplicationConfiguration();

        [OperationContract]
        [FaultContract(typeof(ConfigurationService.FaultContracts.DataBaseException))]
        [FaultContract(typeof(ConfigurationService.FaultContracts.DefaultConfigException))]
        [ServiceKnownType(typeof(ECRSetting))]
        Configuration GetDefaultApplicationConfiguration();


        /// <summary>
        /// Writes return nothing, and DataBaseException is the only typed fault a client can catch
        /// from them.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ConfigurationService.FaultContracts.DataBaseException))]
        void SetProfile(Configuration config);

        [OperationContract]
        [FaultContract(typeof(ConfigurationService.FaultContracts.DataBaseException))]
        void SetDefaultProfile(Configuration config);

        [OperationContract]
        [FaultContract(typeof(ConfigurationService.FaultContracts.DataBaseException))]
        [ServiceKnownType(typeof(ECRSetting))]
        void SetApplicationConfiguration(Configuration config);

        [OperationContract]
        [FaultContract(typeof(ConfigurationService.FaultContracts.DataBaseException))]
        [ServiceKnownType(typeof(ECRSetting))]
        void SetDefaultAplicationProfile(Configuration config);
        /// <summary>
        /// Takes a profile name and returns a Configuration, so the client receives the resulting
        /// profile without a separate read.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ConfigurationService.FaultContracts.DefaultConfigException))]
        [FaultContract(typeof(ConfigurationService.FaultContracts.DataBaseException))]
        Configuration ResetProfile(string profileName);


        /// <summary>
        /// Takes no arguments and returns a Configuration, with ECRSetting registered so the
        /// returned settings can carry that type.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ConfigurationService.FaultContracts.DataBaseException))]
        [FaultContract(typeof(ConfigurationService.FaultContracts.DefaultConfigException))]
        [ServiceKnownType(typeof(ECRSetting))]
        Configuration RestoreApplicationConfiguration();



    }
}
