/*
 * Wraps one value of type T0 in an immutable object whose equality and hash code depend only on
 * that value, and whose ToString passes the value to SPrintf.A with a null provider and empty
 * format.
 */
namespace A
{
    internal sealed class CS<T0>
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly T0 expiryDate;

        [System.Diagnostics.DebuggerHidden]
        public CS(T0 e)
        {
            this.expiryDate = e;
        }

        public T0 ExpiryDate
        {
            get
            {
                return this.expiryDate;
            }
        }

        [System.Diagnostics.DebuggerHidden]
        public override bool Equals(object obj)
        {
            // A null argument or any object that is not a CS<T0> gives null here, so Equals
            // returns false for it.
            CS<T0> ls = obj as CS<T0>;
            if (ls != null)
            {
                return System.Collections.Generic.EqualityComparer<T0>.Default.Equals(this.expiryDate, ls.expiryDate);
            }
            return false;
        }

        [System.Diagnostics.DebuggerHidden]
        public override int GetHashCode()
        {
            // The constant product is fixed, so instances with equal values always hash alike, and
            // a null value adds zero.
            return unchecked(1716856845 * -1521134295) + System.Collections.Generic.EqualityComparer<T0>.Default.GetHashCode(this.expiryDate);
        }

        [System.Diagnostics.DebuggerHidden]
        public override string ToString()
        {
            System.IFormatProvider provider = null;
            string format = "";
            object[] args = new object[1];
            args[0] = this.expiryDate;
            return SPrintf.A(provider, format, args);
        }
    }
}
