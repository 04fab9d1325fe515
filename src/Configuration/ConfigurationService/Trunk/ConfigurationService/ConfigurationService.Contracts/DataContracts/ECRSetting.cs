/*
 * Defines a serializable settings record that derives from ANY, so it can be stored as an
 * Element's Value. Each of its six properties wraps a private field and is exposed as its own data
 * member.
 */
using System.Runtime.Serialization;
using InfoWorld.HL7.ITS;
namespace ConfigurationService.DataContracts
{
    /// <summary>
    /// Element lists this type with KnownType so it can be read back from an Element's Value, and
    /// the application-settings operations also name it with ServiceKnownType.
    /// </summary>
    [DataContract]
    public class ECRSetting:ANY
    {
        /// <summary>
        /// None of the members is marked required, so a member absent from an incoming message
        /// leaves its field null.
        /// </summary>
        private ST _ID;
        [DataMember]
        public ST ID
        {
            get
            {
                return _ID;
            }
            set
            {
                _ID = value;
            }
        }
        private ST _Port;
        [DataMember]
        public ST Port
        {
            get
            {
                return _Port;
            }
            set
            {
                _Port = value;
            }
        }
        /// <summary>
        /// Baud is the only property typed INT; the other five are ST.
        /// </summary>
        private INT _Baud;
        [DataMember]
        public INT Baud
        {
            get
            {
                return _Baud;
            }
            set
            {
                _Baud = value;
            }
        }
        private ST _LogicNo;
        [DataMember]
        public ST LogicNo
        {
            get
            {
                return _LogicNo;
            }
            set
            {
                _LogicNo = value;
            }
        }
        private ST _SerialNo;
        [DataMember]
        public ST SerialNo
        {
            get
            {
                return _SerialNo;
            }
            set
            {
                _SerialNo = value;
            }
        }
        private ST _Other;
        [DataMember]
        public ST Other
        {
            get
            {
                return _Other;
            }
            set
            {
                _Other = value;
            }
        }

    }
}
