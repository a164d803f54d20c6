/*
 * Computes a 32-bit hash of a string: starting from 2166136261, each index i below BU.A(text) XORs
 * in PZ.A(text, i) and then multiplies by 16777619, wrapping modulo 2^32 inside unchecked.
 */
namespace A {
    /// <summary>
    /// StringHash computes a 32-bit FNV-1a hash of a string.
    /// </summary>
    internal sealed class StringHash {
        
        internal static uint A(string text) {
            unchecked {
                uint hash = default(uint);
                // A null string skips the loop, so the result stays 0.
                if (text != null) {
                    hash = 2166136261;
                    int i = 0;
                    for (; i < global::A.BU.A(text); i = i + 1) {
                        hash = (global::A.PZ.A(text, i) ^ hash) * 16777619;
                    }
                }
                return hash;
            }
        }
    }
}
