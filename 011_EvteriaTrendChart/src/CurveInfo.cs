/*
 * Identifies a curve by trend number and name. The == and != operators compare both fields, so two
 * values match only when number and name are both equal.
 */
namespace Evteria.TrendChart
{
    public struct CurveInfo
    {
        public int TrendNumber { get; set; }
        public string CurveName { get; set; }

        /// <summary>
        /// A default value has TrendNumber 0 and a null CurveName; GridLogic returns such a value
        /// when it finds no curve.
        /// </summary>
        public static bool operator ==(CurveInfo a, CurveInfo b)
        {
            return a.TrendNumber == b.TrendNumber && a.CurveName == b.CurveName;
        }

        public static bool operator != (CurveInfo a, CurveInfo b)
        {
            return a.TrendNumber != b.TrendNumber || a.CurveName != b.CurveName;
        }

        public override string ToString()
        {
            return "Trend "+TrendNumber+" - "+CurveName;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }

    }
}
