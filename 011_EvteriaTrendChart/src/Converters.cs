/*
 * Turns '|'-separated text records into Trend header and Curve objects. A trailing '~' is dropped,
 * the rest is split, and each field is read by its position. Only the parsed fields are set;
 * curves, samples and curve numbering are left to the caller.
 */
using System;
using System.Collections.Generic;

namespace Evteria.TrendChart
{
    class Converters
    {
        //-----------------------------------------------------------------
        // Function Name: Text2Trend(string text)
        //-----------------------------------------------------------------
        internal Trend Text2Trend(string text)
        {
            // An empty string throws here, since index -1 is read before any split happens.
            if(text[text.Length-1]=='~'){
                text=text.Remove(text.Length-1);
            }
            Trend newTrend = new Trend();

            string[] vars = text.Split(new char[] { '|' });

            // For "1|3|abc|5|2~" this gives Version 1, TrendNumber 3, PlcModel "abc", SampleTime 5
            // and NumberOfCurves 2. Fewer than five fields throws IndexOutOfRangeException, a
            // non-number throws FormatException, and extra fields are ignored.
            newTrend.Version = Convert.ToInt32(vars[0]);
            newTrend.TrendNumber = Convert.ToInt32(vars[1]);
            newTrend.PlcModel = Convert.ToString(vars[2]);
            newTrend.SampleTime = Convert.ToInt32(vars[3]);
            newTrend.NumberOfCurves = Convert.ToInt32(vars[4]);

            return newTrend;
        }

        //-----------------------------------------------------------------
        // Function Name: Text2Curve(string text)
        //-----------------------------------------------------------------
        internal Curve Text2Curve(string text)
        {
            if (text[text.Length - 1] == '~')
            {
                text = text.Remove(text.Length - 1);
            }

            Curve newCurve = new Curve();

            string[] vars = text.Split(new char[] { '|' });
            // Seven fields are needed here; TrendNumber, CurveNumber and Samples keep their
            // default values.
            newCurve.GraphValid = Convert.ToInt32(vars[0]);
            newCurve.DigitsAfterDecimalPoint = Convert.ToInt32(vars[1]);
            newCurve.CurveOperandType = Convert.ToInt32(vars[2]);
            newCurve.CurveOperandAdress = Convert.ToInt32(vars[3]);
            newCurve.YMaximumValue = Convert.ToInt32(vars[4]);
            newCurve.YMinimumValue = Convert.ToInt32(vars[5]);
            newCurve.CurveName = Convert.ToString(vars[6]);

             return newCurve;
        }

    }

}
