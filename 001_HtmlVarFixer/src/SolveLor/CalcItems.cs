/*
 * Models items whose size is spread over a time interval: clsCalcItem divides Size by Interval and
 * rounds up, clsCalcTable can instead be marked fixed so its size moves from the rate to
 * FixedSize, and clsCalcTrend derives its rate from a 512-unit size split across curves. Setters
 * drop out-of-range values silently instead of throwing.
 */
using System;

namespace SolveLor
{
    public class clsCalcItem
    {
        private UInt32 _size;
        private float _interval;

        public clsCalcItem(uint pSize)
        {
            Size = pSize;
            _interval = 0.0F;
        }
        public virtual UInt32 Size
        {
            get
            {
                return _size;
            }
            set
            {
                if (value >= 0)
                {
                    _size = value;
                }
            }
        }
        public virtual float Interval
        {
            get
            {
                return _interval;
            }
            set
            {
                // A negative interval is ignored and the previous value stays.
                if (value >= 0.0F)
                {
                    _interval = value;
                }
            }
        }
        public virtual double SizeBytePerSec
        {
            get
            {
                if (_interval > 0.0F)
                {
                    // Rounds up; for example Size 100 and Interval 3 give 33.3, returned as 34. A
                    // zero interval returns 0 instead of dividing by zero.
                    return Math.Ceiling((double)Size / (double)Interval);
                }
                else
                {
                    return 0.0;
                }
            }
        }

        public virtual double FixedSize
        {
            get
            {
                return 0.0;
            }
        }

        public virtual bool IsFixed
        {
            get
            {
                return false;
            }
            set { }
        }
       
    }

    public class clsCalcTable: clsCalcItem
    {
        private bool _fixed;
        public clsCalcTable()
            : base(0)
        {
            _fixed = false;
        }

        public override bool IsFixed
        {
            get
            {
                return _fixed;
            }
            set
            {
                _fixed = value;
            }
        }

        public override double FixedSize
        {
            // The size counts in FixedSize when fixed and in SizeBytePerSec otherwise, never in
            // both.
            get
            {
                if (_fixed)
                {
                    return Size;
                }
                else
                {
                    return 0.0;
                }
            }
        }
        public override double SizeBytePerSec
        {
            get
            {
                if (!_fixed)
                {
                    return base.SizeBytePerSec;
                }
                else
                {
                    return 0.0;
                }
            }
        }
    }

    public class clsCalcTrend : clsCalcItem
    {
        private int _numOfCurves;

        public clsCalcTrend() : base( 512 )
        {
            _numOfCurves = 0;
        }
        public int NumOfCurves
        {
            get
            {
                return _numOfCurves;
            }
            set
            {
                // Only 0 to 8 curves are kept; other values leave the count unchanged.
                if (value >= 0 && value < 9)
                {
                    _numOfCurves = value;
                }
            }
        }
        public override double SizeBytePerSec
        {
            get
            {
                if (_numOfCurves > 0 && base.Interval > 0.0F)
                {
                    // The first 16 units are left out and each sample takes 2 units per curve;
                    // with Size 512 and 2 curves that is 496 / 4 = 124 samples.
                    double numOfSamples = (double)(base.Size - 16) / ((double)(2 * _numOfCurves));
                    // Continuing the example with Interval 1, 512 / 124 = 4.13, rounded up to 5.
                    return Math.Ceiling(((double)base.Size) / (numOfSamples * base.Interval));
                }
                else
                {
                    return 0.0;
                }
            }
        }
    }

}
