// Stand-in for the maker's InfoWorld HL7 data types: only what the Configuration service uses.
using System.Runtime.Serialization;

namespace InfoWorld.HL7.ITS
{
    [DataContract]
    [KnownType(typeof(ST))]
    [KnownType(typeof(INT))]
    public class ANY
    {
    }

    [DataContract]
    public class ST : ANY
    {
        private string value;
        [DataMember]
        public string Value
        {
            get
            {
                return value;
            }
            set
            {
                this.value = value;
            }
        }
    }

    [DataContract]
    public class INT : ANY
    {
        private int value;
        [DataMember]
        public int Value
        {
            get
            {
                return value;
            }
            set
            {
                this.value = value;
            }
        }
    }
}

namespace InfoWorld.HL7.Exception
{
    // Holds the namespace that the contracts import.
    internal class HL7Exception
    {
    }
}
