/*
 * Carries the details of a failed database operation as a WCF fault payload: the key, profile name
 * and section involved, plus a message, all strings.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.ServiceModel;
namespace ConfigurationService.FaultContracts
{
    /// <summary>
    /// This is a plain data contract rather than an Exception subclass, so the service must wrap it
    /// in FaultException&lt;DataBaseException&gt; to send it.
    /// </summary>
    [DataContract]
    public class DataBaseException
    {
        private string key;
        [DataMember]
        public string Key
        {
            get
            {
                return key;
            }
            set
            {
                key = value;
            }
        }
        /// <summary>
        /// With no explicit constructor, every field starts null until it is set.
        /// </summary>
        private string profileName;
        [DataMember]
        public string ProfileName
        {
            get
            {
                return profileName;
            }
            set
            {
                profileName = value;
            }
        }
        private string section;
        [DataMember]
        public string Section
        {
            get
            {
                return section;
            }
            set
            {
                section = value;
            }
        }
        private string message;
        [DataMember]
        public string Message
        {
            get
            {
                return message;
            }
            set
            {
                message = value;
            }
        }
    }
}
