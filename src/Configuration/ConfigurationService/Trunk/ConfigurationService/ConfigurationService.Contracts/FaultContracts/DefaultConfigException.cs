/*
 * Fault payload holding a profile name and a message, declared by the contract's read, reset and
 * restore operations.
 */
using System.Runtime.Serialization;

namespace ConfigurationService.FaultContracts
{
    [DataContract]
    public class DefaultConfigException
    {
        /// <summary>
        /// The parameterless constructor starts both fields as empty strings rather than null.
        /// </summary>
        public DefaultConfigException()
        {
            profile = string.Empty;
            message = string.Empty;
        }
        public DefaultConfigException(string _profile,string _message)
        {
            profile = _profile;
            message = _message;
        }
        private string profile;
        /// <summary>
        /// The backing field is named profile, but the member appears on the wire as ProfileName,
        /// taken from the property.
        /// </summary>
        [DataMember]
        public string ProfileName
        {
            get
            {
                return profile;
            }
            set
            {
                profile = value;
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
