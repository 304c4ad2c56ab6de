/*
 * Holds one curve's settings as parsed from text, plus its trend and curve numbers and its sample
 * list, which is null until assigned.
 */
using System.Collections.Generic;

namespace Evteria.TrendChart
{

    public class Curve
    {
        public int GraphValid { get; set; }
        public int DigitsAfterDecimalPoint { get; set; }
        public int CurveOperandType { get; set; }        
        public int CurveOperandAdress { get; set; }
        public int YMaximumValue { get; set; }
        public int YMinimumValue { get; set; }
        public string CurveName { get; set; }
        public int CurveNumber { get; set; }
        public int TrendNumber { get; set; }
        public List<Sample> Samples { get; set; }
        /// <summary>
        /// Gives, for example, "Trend 3 - Flow", the same text CurveInfo.ToString builds.
        /// </summary>
        public override string ToString()
        {
            return "Trend "+TrendNumber+" - "+CurveName;
        }
    }
}
