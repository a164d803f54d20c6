/*
 * Reads a byte table once, in the static constructor, from a manifest resource stream of the
 * assembly that TCB.A returns. It then serves strings from that table by byte offset: each entry
 * is a big-endian length prefix of one, two or four bytes, followed by the bytes that BDB.A turns
 * into text before ADB.A is applied.
 */
namespace A {
    using System;
    
    /// <summary>
    /// US reads the string table embedded in the assembly's manifest resources.
    /// </summary>
    internal class US {
        internal static readonly byte[] data;
        
        static US() {
            if (data == null) {
                global::System.Reflection.Assembly assembly = global::A.TCB.A();
                global::System.IO.Stream manifestResourceStream = global::A.YCB.A(assembly, global::A.LT.A(global::A.ZCB.A(global::A.SCB.A(assembly)), global::A.ZCB.A(global::A.SCB.A(assembly))));
                data = global::A.TS.A(manifestResourceStream);
            }
        }
        
        internal static string A(int offset) {
            int length;
            // A first byte of 5 gives length 5, with text at offset+1. Bytes 0x81 0x20 give (0x81
            // & ~128) << 8 | 0x20 = 288, with text at offset+2.
            if ((data[offset] & 128) == 0) {
                length = data[offset];
                offset++;
            }
            else if ((data[offset] & 64) == 0) {
                length = (data[offset] & -129) << 8;
                length |= data[offset + 1];
                offset += 2;
            }
            else {
                // With both top bits set, -193 clears them, which leaves a 30-bit length spread
                // over four bytes.
                length = (data[offset] & -193) << 24;
                length |= data[offset + 1] << 16;
                length |= data[offset + 2] << 8;
                length |= data[offset + 3];
                offset += 4;
            }
            // A zero length returns an empty string without calling BDB.A.
            if (length < 1) {
                return global::System.String.Empty;
            }
            global::System.String text = global::A.BDB.A(global::A.CDB.A(), data, offset, length);
            return global::A.ADB.A(text);
        }
    }
}
