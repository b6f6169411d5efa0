/*
 * Plain serializable records: a three-coordinate point, and a header of name, type, version,
 * units, an anchor point and wall settings, with all fields public.
 */
using System;

namespace SylaTo.Sym {
    [Serializable()]
    [System.Runtime.InteropServices.ComVisible(false)]
    public struct SymPoint {

        // fields
        public double x;
        public double y;
        public double Z;

        // constructor
        public SymPoint( double x, double y, double z ) {
            this.x = x;
            this.y = y;
            this.Z = z;
        }
    }

    [Serializable()]
    [System.Runtime.InteropServices.ComVisible(false)]
    public sealed class SymHeader {
        
        // fields
        public string   name;
        public string   filetype;
        public int      version;
        public string   units;
        /// <summary>
        /// SymPoint is a struct, so a new header holds an anchor of (0, 0, 0) rather than null.
        /// </summary>
        public SymPoint anchorPoint;
        public string   wallSnap;
        public double   wallCapStrokeWidth;
        public double   wallGapWidth;
        public double   wallCapLength;
        public double   wallGapAlignment;
        /// <summary>
        /// Only description starts as an empty string; the other string fields stay null until set.
        /// </summary>
        public string   description     = "";
    }

}
