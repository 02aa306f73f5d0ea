using System;
using System.Collections.Generic;

namespace Renvozo.Turin.Utility
{
    /// <summary>
    /// Holds up to 15 flags in a ushort, addressed by 1-based index; index 1 maps to the least
    /// significant bit.
    /// </summary>
    public class BitMask
    {
        /// <summary>
        /// Caps usable indexes at 15, so the top bit of the ushort is never read or set by index.
        /// </summary>
        protected const int MaskUpperBitLimit = 15;

        public ushort Mask { get; set; }

        public BitMask()
        {
            this.Mask = 0;
        }

        public BitMask(ushort mask)
        {
            this.Mask = mask;
        }

        /// <summary>
        /// Same as GetBit/SetBit, including the range check on the index.
        /// </summary>
        public bool this[int index]
        {
            get { return GetBit(index); }
            set { SetBit(index, value); }
        }

        /// <summary>
        /// BITS ARE USED STARTING WITH RIGHT MOST BIT, LEAST SIGNIFICANT(ARRAY-LIKE, RIGHT-TO-LEFT);
        /// USABLE RANGE IS SET BY MaskUpperBitLimit
        /// </summary>
        public bool GetBit(int index)
        {
            if (index < 1 || index > BitMask.MaskUpperBitLimit)
            {
                throw new System.IndexOutOfRangeException();
            }
            // Index 3 reads bit value 4: Mask 0x0005 gives true for indexes 1 and 3.
            return (((this.Mask >> (index - 1)) & 1) == 1);
        }

        /// <summary>
        /// BITS ARE USED STARTING WITH RIGHT MOST BIT, LEAST SIGNIFICANT(ARRAY-LIKE, RIGHT-TO-LEFT);
        /// USABLE RANGE IS SET BY MaskUpperBitLimit
        /// </summary>
        public void SetBit(int index, bool value)
        {
            if (index < 1 || index > BitMask.MaskUpperBitLimit)
            {
                throw new System.IndexOutOfRangeException();
            }
            // Setting index 3 ORs in 4; clearing it ANDs with ~4, leaving other bits unchanged.
            if (value == true)
                this.Mask |= (ushort)(1 << (index - 1));
            else
                this.Mask &= (ushort)(~(1 << (index - 1)));
        }

        /// <summary>
        /// Returns indexes in ascending order, 1 to 15; an empty mask gives an empty list.
        /// </summary>
        public List<int> GetActiveIndexes()
        {
            List<int> indexes = new List<int>();
            for (int i = 1; i <= BitMask.MaskUpperBitLimit; i++)
            {
                if (this[i]) indexes.Add(i);
            }
            return indexes;
        }

        /// <summary>
        /// DEFINES THE USE HIERARCHY OF BITS WITHIN THE BITMASK;
        /// ENSURE THAT DESIRED VALUE IS IN THE RANGE;
        /// USE THIS METHOD WHENEVER A CHANGE IN BITS IS MODIFIED
        /// </summary>
        public static BitMask GetBitMask(params object[] args)
        {
            BitMask b = new BitMask();
            // Each argument is unboxed to int, so arguments must box as int; an out-of-range value
            // throws IndexOutOfRangeException. Duplicates just set the same bit again.
            foreach (int i in args)
            {
                b[i] = true; 
            }
            return b;
        }
    }
}
