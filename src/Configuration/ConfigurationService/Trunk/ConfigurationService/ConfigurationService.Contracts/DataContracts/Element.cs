/*
 * Describes one entry inside a configuration section: a key, an integer order, a display name and
 * a value typed as ANY.
 */
using System.Runtime.Serialization;
using InfoWorld.HL7.ITS;
using InfoWorld.HL7;
using InfoWorld.HL7.Exception;

namespace ConfigurationService.DataContracts
{
    /// <summary>
    /// KnownType registers ECRSetting, so a Value holding that subclass of ANY can be serialized
    /// and read back.
    /// </summary>
    [DataContract]
    [KnownType(typeof(ECRSetting))]
    public class Element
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
        /// Order is a plain int, so an entry whose message omits it reads back as 0.
        /// </summary>
        private int order;
        [DataMember]
        public int Order
        {
            get
            {
                return order;
            }
            set
            {
                order = value;
            }
        }

        private string friendlyName;
        [DataMember]
        public string FriendlyName
        {
            get
            {
                return friendlyName;
            }
            set
            {
                friendlyName = value;
            }
        }


        private ANY value;
        [DataMember]
        public ANY Value
        {
            get
            {
                return value;
            }
            set
            {
                // The this qualifier separates the field from the setter's implicit value
                // parameter; without it the parameter would be assigned to itself.
                this.value = value;
            }
        }

    }
}
