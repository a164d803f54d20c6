using System;

namespace A {
    internal class STM {
        internal static readonly Byte[] StringData;
        static STM() {

            // The static constructor runs once, before the first call to A, so the table is read
            // and unpacked only a single time.
            if (StringData == null) {

                System.Reflection.Assembly assembly = MPR.A();

                System.IO.Stream stream = RPR.A(assembly, YJN.A(SPR.A(LPR.A(assembly)), SPR.A(LPR.A(assembly))));

                StringData = RTM.A(stream);

            }

        }
        // Reads the length-prefixed string stored at the given offset
        internal static String A(Int32 offsetedByOne) {

            Int32 stringLength = 0; // Assume empty string
            Int32 offset = offsetedByOne;  // Else offset points at string's length

            // The top two bits choose the prefix size: 0x is one byte (0-127), 10 is two
            // big-endian bytes holding 14 bits, 11 is four bytes holding 30 bits. For example,
            // 0x81 0x02 gives length 258.
            if ((StringData[offset] & 0x80) == 0) {

                // String length in 1 byte & it is a string 
                stringLength = StringData[offset]; offset++;

            } else if ((StringData[offset] & 0x40) == 0) {

                // String length in 2 bytes & it is a string 
                stringLength = (StringData[offset] & ~0x80) << 8;
                stringLength |= StringData[offset + 1]; offset += 2;

            } else {

                // String length in 4 bytes & it is a string
                stringLength = (StringData[offset] & ~0xC0) << 24;
                stringLength |= StringData[offset + 1] << 16;
                stringLength |= StringData[offset + 2] << 8;
                stringLength |= StringData[offset + 3]; offset += 4;

            }

            if (stringLength < 1) {

                return String.Empty;

            } else {

                String text = UPR.A(VPR.A(), StringData, offset, stringLength);

                return TPR.A(text);

            }
             
        }

    }    

}
