/*
 * A GPS point for DataContract serialization, written under the short names y, x and w, with a
 * weight that starts at 1.0 when built in code.
 */
using System;
using System.Runtime.Serialization;

namespace SylaTo.Axf {
    [Serializable()]
    [System.Runtime.InteropServices.ComVisible(false)]
    [DataContract]
    public sealed class AxfGpsSample {

        // fields
        [DataMember(Name="y")]
        public double Latitude;
        [DataMember(Name="x")]
        public double Longitude;
        /// <summary>
        /// DataContract deserialization does not run field initializers, so a payload without w
        /// leaves Weight at 0.
        /// </summary>
        [DataMember(Name="w")]
        public double Weight = 1.0d;
        // weight = 1.0 is the default value
    }
}
