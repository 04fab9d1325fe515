/*
 * Defines the message shape for a whole configuration as a WCF data contract: a name plus a
 * two-level map from an outer string key to inner string keys to Element entries. One instance
 * carries every section and its entries in a single message.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ConfigurationService.DataContracts
{
    [DataContract]
    public class Configuration
    {
        public Configuration()
        {
            // The map starts empty so a locally built instance can take sections without a null
            // check; a deserialized instance gets its map from the message, because
            // DataContractSerializer does not run constructors.
            sectionList = new Dictionary<string, Dictionary<string, Element>>();
        }

        private string name;

        [DataMember]
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
         
        private Dictionary<string, Dictionary<string, Element>> sectionList;
        [DataMember]
        public Dictionary<string, Dictionary<string, Element>> SectionList
        {
            get
            {
                return sectionList;
            }
            set
            {
                sectionList = value;
            }
        }


    }
}
