/*
 * Checks inputs for loading trends and for paging, each method returning a bool. Most failures are
 * reported through the display function given to the constructor, with an error or warning type
 * and a text naming the file or value. Some failures return false without any message. The sense
 * differs between methods: CheckTrendAdded returns true when a problem is found, while the others
 * return true when the input passes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xceed.Grid;

namespace Evteria.TrendChart
{
    class Validator
    {

        private Func<MessageType, string, DialogResult> _display;
        private UserControl _caller;
        /// <summary>
        /// The display function's DialogResult is never read; only its effect of showing the
        /// message is used.
        /// </summary>
        public Validator(Func<MessageType, string, DialogResult> displayMethod)
        {
            _display = displayMethod;
        }
        //-----------------------------------------------------------------
        // Function Name: CheckCanReadFromFile(string filePath)
        //-----------------------------------------------------------------
        public bool CheckCanReadFromFile(string filePath)
        {
            try
            {
                // The file is opened and closed at once, just to test access. Any exception, such
                // as a missing, denied or locked file, yields the error message and false.
                using (File.OpenRead(filePath))
                {
                }
                return true;
            }
            catch
            {
                _display(MessageType.Error, "Can't read from file + " + filePath + ".");
                return false;
            }
        }

        //-----------------------------------------------------------------
        // Function Name: CheckFileExists(string filePath)
        //-----------------------------------------------------------------
        public bool CheckFileExists(string filePath)
        {
            // File.Exists also returns false for a null or empty path or one the caller can't
            // access, so those get the same message.
            if (!File.Exists(filePath))
            {
                _display(MessageType.Error, "File " + filePath + " doesn't exists.");
                return false;
            }
            return true;
        }

        //-----------------------------------------------------------------
        // Function Name: CheckTrendNotNull(Trend trend, string fileName)
        //-----------------------------------------------------------------
        public bool CheckTrendNotNull(Trend trend, string fileName)
        {
            if (trend == null)
            {
                _display(MessageType.Error, "Unexpected error occurred while reading form file " + fileName + ".");
                return false;
            }
            return true;
        }

        //-----------------------------------------------------------------
        // Function Name: CheckValidCurrentPage(string text, long totalPageNumber)
        //-----------------------------------------------------------------
        public bool CheckValidCurrentPage(string text, long totalPageNumber)
        {
            // Only plain digits pass: "12" goes on, while "-1", " 3" or an empty string get the
            // message.
            if (Regex.IsMatch(text, "^[0-9]+$"))
            {
                int currentPage = -1;
                try
                {
                    // A digit string too large for int, such as "99999999999", throws
                    // OverflowException and returns false with no message.
                    currentPage = Convert.ToInt32(text);
                }
                catch
                {
                    return false;
                }
                // Accepted pages run from 1 to totalPageNumber. With a total of 5, pages 1 to 5
                // pass. Out-of-range pages return false with no message.
                if (currentPage < 1 || currentPage > totalPageNumber)
                {
                    return false;
                }
                return true;
            }
            _display(MessageType.Error,"Invalid page number!");
            return false;
        }

        //-----------------------------------------------------------------
        // Function Name: CheckValidPageSize(string text)
        //-----------------------------------------------------------------
        public bool CheckValidPageSize(string text)
        {
            if (Regex.IsMatch(text, "^[0-9]+$"))
            {
                int pageSize = -1;
                try
                {
                    pageSize = Convert.ToInt32(text);
                }
                catch
                {
                    return false;
                }
                // Zero passes the digit test but is turned away here silently: "0" returns false
                // with no message.
                if (pageSize < 1)
                {
                    return false;
                }
                return true;
            }
            _display(MessageType.Error, "Invalid page size!");
            return false;
        }

        //-----------------------------------------------------------------
        // Function Name: CheckCurveNotNull(Curve curve, string path)
        //-----------------------------------------------------------------
        public bool CheckCurveNotNull(Curve curve, string path)
        {
            // A null curve gives an error naming path; any non-null curve passes, whatever its
            // fields.
            if (curve == null)
            {
                _display(MessageType.Error, "Unexpected error occurred while reading samples form file " + path + ".");
                return false;
            }
            return true;
        }

        //-----------------------------------------------------------------
        // Function Name: CheckTrendAdded(List<Trend> trendList, string filePath)
        //-----------------------------------------------------------------
        public bool CheckTrendAdded(List<Trend> trendList, string filePath)
        {
            foreach (Trend trend in trendList)
            {
                // Uses ordinal, case-sensitive string comparison, so paths differing only in
                // letter case count as different. Each listed trend needs a non-null FilePath, or
                // this throws.
                if (trend.FilePath.Equals(filePath))
                {
                    _display(MessageType.Warning, "Trend from file: " + filePath + " allready added. ");
                    return true;
                }
            }
            return false;
        }

        //-----------------------------------------------------------------
        // Function Name: CheckTrendNumberNotAdded(List<Trend> trendList, Trend trend)
        //-----------------------------------------------------------------
        public bool CheckTrendNumberNotAdded(List<Trend> trendList, Trend trend)
        {
            // Stops at the first trend with the same TrendNumber; returns true only when none
            // matches.
            foreach (Trend t in trendList)
            {
                if (t.TrendNumber == trend.TrendNumber) 
                {
                    _display(MessageType.Error, "Trend with number " + trend.TrendNumber + " allready been added.");
                    return false;
                }
            }
            return true;
        }

        //-----------------------------------------------------------------
        // Function Name: CheckAtLeastOneCurveInChart(GridControl gridControl)
        //-----------------------------------------------------------------
        public bool CheckAtLeastOneCurveInChart(GridControl gridControl)
        {
            foreach (DataRow row in gridControl.DataRows)
            {
                if (row.Cells.Count == 10) //trend or curve, not a group
                {
                    // Returns at the first ten-cell row whose "a" cell is true; an empty grid
                    // gives false.
                    if ((bool)row.Cells["a"].Value)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        //-----------------------------------------------------------------
        // Function Name: CheckCurveFromTheSameTrendAsTheSelectedCurve(Curve curve,Curve selectedCurve)
        //-----------------------------------------------------------------
        public bool CheckCurveFromTheSameTrendAsTheSelectedCurve(Curve curve,Curve selectedCurve)
        {
            // Compares TrendNumber only; names and other fields are ignored.
            if (curve.TrendNumber == selectedCurve.TrendNumber)
            {
                return true;
            }
            return false;
        }

        internal bool CheckValidExtension(string filePath)
        {
            try
            {
                // The check is case-insensitive: "data.USD" passes. A null path makes GetExtension
                // return null and ToLower throw. That exception, like one from invalid path
                // characters, is caught and returns false with no message.
                return Path.GetExtension(filePath).ToLower().Equals(".usd");
            }
            catch
            {
                return false;
            }
        }

        internal bool CheckListNotNull(List<Sample> samples, string selectedCurve)
        {
            // Only a null list fails; an empty list passes.
            if (samples==null)
            {
                _display(MessageType.Error, "Unexpected error occurred while reading samples form file " + selectedCurve + ".");
                return false;
            }
            return true;
        }
    }
}
