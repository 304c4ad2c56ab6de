namespace Evteria.TrendChart {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Xceed.Grid;

    /// <summary>
    /// Contains logics which can be used by 
    /// several classes
    /// </summary>
    internal class CommonLogic {

        /// <summary>
        /// Removes samples which have not got relevant dateTime or value 
        /// </summary>
        /// <param name="curves">All curves which will be filtered</param>
        /// <param name="selectedCurveName">Name of a curve which will be the base for filtration</param>
        /// <returns></returns>
        internal List<Curve> FilterSamples(List<Curve> curves, string selectedCurveName) {
            // Any failure returns null instead of throwing. That includes no curve or several
            // curves named selectedCurveName, which makes Single throw, and a selected curve with
            // no samples.
            try {
                Curve currentCurve = curves.Single(c => c.CurveName == selectedCurveName);
                List<Curve> filteredCurves = new List<Curve>();
                Sample valueMinSample = this._getSmallestSampleByValue(currentCurve);
                Sample valueMaxSample = this._getBigesttSampleByValue(currentCurve);
                Sample dateMinSample = this._getSmallestSampleByDateTime(currentCurve);
                Sample dateMaxSample = this._getBigesttSampleByDateTime(currentCurve);
                // Every curve, the selected one included, is cut to the selected curve's value
                // range and time span. Curves left with no samples are dropped from the result.
                // Kept curves have their Samples list replaced in place, so the caller's Curve
                // objects change too.
                foreach (Curve curve in curves) {
                    List<Sample> filteredSamples = new List<Sample>();
                    foreach (Sample sample in curve.Samples) {
                        if (sample >= valueMinSample && sample <= valueMaxSample &&
                             sample.DateTime >= dateMinSample.DateTime && sample.DateTime <= dateMaxSample.DateTime) {
                            filteredSamples.Add(sample);
                        }
                    }
                    if (filteredSamples.Count > 0) {
                        curve.Samples = filteredSamples;
                        filteredCurves.Add(curve);
                    }
                }

                return filteredCurves;
            } catch {
                return null;
            }
        }

        /// <summary>
        /// Calulate step for search 
        /// </summary>
        /// <param name="percent">Percent from page size</param>
        /// <param name="pagesize">Page size</param>
        /// <returns>Count of samples</returns>
        internal int GetStep(double percent, long pagesize) {
            // Example: 10 percent of a 250-sample page gives a step of 25. 0.1 percent of 500
            // gives 0.5, which is raised to 1 so a search always moves at least one sample.
            double tempSum = ((percent / 100) * pagesize);
            if (tempSum < 1) {
                return 1;
            } else {
                return (int)Math.Floor(tempSum);
            }
        }

        /// <summary>
        /// Gets trend number from group title
        /// </summary>
        /// <param name="groupTitle">Title of a group</param>
        /// <returns>Trend number</returns>
        internal int GetTrendNumberFromGroupTitle(string groupTitle) {
            // Expects a title shaped like "Trend 3 - name". Cutting at the first " -" leaves
            // "Trend 3", and cutting up to the last space leaves " 3", which int.Parse accepts
            // despite the leading space. A title with no " -", or with no space before it, throws.
            groupTitle = groupTitle.Remove(groupTitle.IndexOf(" -"));
            groupTitle = groupTitle.Remove(0, groupTitle.LastIndexOf(" "));

            return int.Parse(groupTitle);
        }

        /// <summary>
        /// Calculate page number
        /// </summary>
        /// <param name="pageSize">Information about pagesize</param>
        /// <param name="sampleCount">Count of samples</param>
        /// <returns></returns>
        internal int GetTotalPageNumber(long pageSize, long sampleCount) {
            // Rounds up, with at least one page. 1000 samples at 250 per page give 4, 1001 give 5,
            // and 0 or 100 samples give 1. pageSize must be above zero, or the division throws.
            int totalPage = (int)(sampleCount / pageSize);
            if (totalPage == 0) {
                totalPage = 1;
            } else {
                if (sampleCount % pageSize != 0)
                    totalPage++;
            }

            return totalPage;
        }

        /// <summary>
        /// Gets curve info from a row from Grid Control
        /// </summary>
        /// <param name="row">A row of Grid Control</param>
        /// <returns>Curve info</returns>
        internal CurveInfo GetCurveInfoFromRow(DataRow row) {
            // The row must be a CellRow with cells "Curve Name" and "Trend Number". The trend
            // number cell has to hold a boxed int, because it is unboxed rather than converted.
            return new CurveInfo() {
                CurveName = ((row as CellRow).Cells["Curve Name"].Value).ToString(),
                TrendNumber = (int)(row as CellRow).Cells["Trend Number"].Value
            };
        }

        /// <summary>
        /// These four scans assume at least one sample, since an empty list throws on Samples[0].
        /// Comparisons are strict, so on a tie the earliest sample found is kept.
        /// </summary>
        private Sample _getSmallestSampleByValue(Curve obj) {
            Sample tmpSample = obj.Samples[0];
            foreach (var sample in obj.Samples) {
                if (sample < tmpSample) {
                    tmpSample = sample;
                }
            }
            return tmpSample;
        }

        private Sample _getBigesttSampleByValue(Curve obj) {
            Sample tmpSample = obj.Samples[0];
            foreach (var sample in obj.Samples) {
                if (sample > tmpSample) {
                    tmpSample = sample;
                }
            }
            return tmpSample;
        }

        private Sample _getSmallestSampleByDateTime(Curve obj) {
            Sample tmpSample = obj.Samples[0];
            foreach (var sample in obj.Samples) {
                if (sample.DateTime < tmpSample.DateTime) {
                    tmpSample = sample;
                }
            }
            return tmpSample;
        }

        private Sample _getBigesttSampleByDateTime(Curve obj) {
            Sample tmpSample = obj.Samples[0];
            foreach (var sample in obj.Samples) {
                if (sample.DateTime > tmpSample.DateTime) {
                    tmpSample = sample;
                }
            }
            return tmpSample;
        }
    }
}
