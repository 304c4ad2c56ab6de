/*
 * Wraps one byte as bit flags: the indexer reads or sets the bit at index, where 0 is the least
 * significant bit, and Value returns the packed byte.
 */
namespace SelneNex
{
    struct ByteBits
    {
        byte bits;

        public ByteBits(byte initialBitValue)
        {
            bits = initialBitValue;
        }

        public bool this[int index]
        {
            get { return (bits & (1 << index)) != 0; }
            set
            {
                if (value == true)
                    bits |= (byte)(1 << index);
                else
                    bits &= (byte)(~(1 << index));
            }
        }
        internal byte Value
        {
            get { return (bits); }
        }
    };
}
