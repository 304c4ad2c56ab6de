/*
 * Drives a grid holding one row per curve, with cells "a" (a bool), "Trend Number", "Curve Name"
 * and display columns. AddTrendToGrid writes one row per curve of a trend. The other methods find
 * rows by trend number and curve name, set or clear the "a" cells, and mark a chosen curve by
 * selecting it and setting a bold font. Several methods look only at rows with ten cells, and the
 * code casts "a" to bool and "Trend Number" to int, so those cells must hold such values. All
 * state is the grid passed to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.Grid.Collections;

namespace Evteria.TrendChart
{
    class GridLogic
    {
        private GridControl m_grid;

        #region Constructor
        public GridLogic(GridControl gridControl)
        {
            m_grid = gridControl;
        }
        #endregion

        //-----------------------------------------------------------------
        // Function Name: DeleteGroupFromGrid(int trendNumber)
        //-----------------------------------------------------------------
        public void DeleteGroupFromGrid(int trendNumber)
        {
            // Current and selected rows are cleared before removal; any exception here is
            // swallowed so the removal below still runs.
            try
            {
                //Unselect rows and active rows:
                m_grid.CurrentRow = null;
                m_grid.SelectedRows.Clear();
            }
            catch { }
            // Matching rows are gathered first and removed in a second loop, since removing from
            // DataRows while enumerating it would change the collection under the foreach.
            List<DataRow> rowToRemove = new List<DataRow>();
            //Search for the trend
            foreach (DataRow row in m_grid.DataRows)
            {
                if (row.Cells.Count == 10 && (int)row.Cells["Trend Number"].Value == trendNumber)
                {
                    rowToRemove.Add(row);
                }
            }

            // BeginInit and EndInit bracket the removals so the grid handles them as one batch.
            m_grid.BeginInit();
            //Remove the trend:
            foreach (DataRow row in rowToRemove)
            {
                m_grid.DataRows.Remove(row);
            }
            m_grid.EndInit();
        }

        //-----------------------------------------------------------------
        // Function Name: GetNewSelectedCurveFromGrid()
        //-----------------------------------------------------------------
        public CurveInfo GetNewSelectedCurveFromGrid()
        {
            // Returns the checked row nearest below the selected one, else the nearest above; the
            // selected row itself is never returned. With five rows, row 2 selected and rows 0 and
            // 4 checked, row 4 is chosen; with only rows 0 and 1 checked, row 1 is. With no
            // selection or no other checked row, the default value comes back.
            CurveInfo newSelectedCurve=new CurveInfo();

            if(m_grid.SelectedRows.Count==0){
                return newSelectedCurve;
            }

            // Both scans start from the selected row's current place in DataRows. The downward
            // scan starts just below it and the upward one just above it.
            var selectedRow = m_grid.SelectedRows[0];
            // Stays -1 if the selected row is not found in DataRows; then the downward scan covers
            // every row from 0 and the upward scan does not run.
            int selectedIndex = -1;
            for (int k = 0; k < m_grid.DataRows.Count; ++k)
            {
                if (m_grid.DataRows[k] == selectedRow)
                {
                    selectedIndex = k;
                    break;
                }
            }
           
            //Search For a new Selected Curve from the selected row and below
            for (int j = m_grid.DataRows.Count, i = selectedIndex + 1; i < j; ++i)
            {
                var row = m_grid.DataRows[i];
                if ((bool)row.Cells["a"].Value)
                {
                    newSelectedCurve.CurveName = row.Cells["Curve Name"].Value.ToString();
                    newSelectedCurve.TrendNumber = (int)row.Cells["Trend Number"].Value;
                    return newSelectedCurve;
                }
            }

            //If doesn't find below - search above
            for (int i = selectedIndex - 1; i >= 0; --i)
            {
                var row = m_grid.DataRows[i];
                if ((bool)row.Cells["a"].Value)
                {
                    newSelectedCurve.CurveName = row.Cells["Curve Name"].Value.ToString();
                    newSelectedCurve.TrendNumber = (int)row.Cells["Trend Number"].Value;
                    return newSelectedCurve;
                }
            }
            return newSelectedCurve;
        }

        //-----------------------------------------------------------------
        // Function Name: ClearAllCheckBoxes()
        //-----------------------------------------------------------------
        public void ClearAllCheckBoxes()
        {
            // Only ten-cell rows are touched, and only those currently checked are written.
            foreach (DataRow row in m_grid.DataRows)                  
                if (row.Cells.Count == 10 && (bool)row.Cells["a"].Value)  
                    row.Cells["a"].Value = false;
        }

        //-----------------------------------------------------------------
        // Function Name: SetAllRowsFontToRegular()
        //-----------------------------------------------------------------
        public void SetAllRowsFontToRegular()
        {
            foreach (DataRow row in m_grid.DataRows)
            {
                // A new 8.25 pt Tahoma regular font is made for every row, undoing the bold set by
                // DrawSelectedRowInDataGrid.
                row.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            }
        }

        //-----------------------------------------------------------------
        // Function Name: DrawSelectedRowInDataGrid(CurveInfo curveInfo)
        //-----------------------------------------------------------------
        public void DrawSelectedRowInDataGrid(CurveInfo curveInfo)
        {
            // Layout is suspended while fonts and selection change, then resumed and run once at
            // the end.
            this.m_grid.SuspendLayout();

            SetAllRowsFontToRegular();

            m_grid.SelectedRows.Clear();
            
            // Each row whose trend number and name both match is bolded and selected. Duplicates
            // give several selected rows and no match leaves the selection empty. Unlike the
            // ten-cell checks elsewhere, every row's cells are read here.
            foreach (DataRow row in m_grid.DataRows)
            {
                int trendNumber = (int)row.Cells["Trend Number"].Value;
                string curveName = row.Cells["Curve Name"].Value.ToString();
                if (trendNumber == curveInfo.TrendNumber && curveName == curveInfo.CurveName)
                {
                    row.Font = new Font("Tahoma", 8.25f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
                    m_grid.SelectedRows.Add(row);
                }
            }
            this.m_grid.ResumeLayout(false);
            this.m_grid.PerformLayout();
        }

        //-----------------------------------------------------------------
        // Function Name: UpdateGridWithNewSelectedTrend(int trendNumber)
        //-----------------------------------------------------------------
        public void UpdateGridWithNewSelectedTrend(int trendNumber)
        {
            // Checks every curve row of the given trend; rows of other trends keep their "a"
            // value.
            m_grid.BeginInit();
            foreach (DataRow row in m_grid.DataRows)
            {
                if (row.Cells.Count==10 && (int)row.Cells["Trend Number"].Value == trendNumber)
                {
                    row.Cells["a"].Value = true;
                }
            }
            m_grid.EndInit();
        }

        //-----------------------------------------------------------------
        // Function Name: AddTrendToGrid(Trend trend)
        //-----------------------------------------------------------------
        public List<DataRow> AddTrendToGrid(Trend trend)
        {
            List<DataRow> newAdded = new List<DataRow>();

            foreach (Curve curve in trend.Curves)
            {
                DataRow row = m_grid.DataRows.AddNew();
                row.BeginEdit();
                row.Cells["a"].Value = false;
                row.Cells["Trend Number"].Value = trend.TrendNumber;
                row.Cells["Curve Name"].Value = curve.CurveName;
                row.Cells["Curve Operand Type"].Value = General.OperantTypeToString(curve.CurveOperandType);
                row.Cells["Curve Operand Address"].Value = (curve.CurveOperandAdress).ToString();
                // Stored limits are divided by 10 to the power of DigitsAfterDecimalPoint:
                // YMinimumValue 2500 with 2 digits shows 25.
                row.Cells["Y Min Value"].Value = curve.YMinimumValue / Math.Pow(10.0, curve.DigitsAfterDecimalPoint);
                row.Cells["Y Max Value"].Value = curve.YMaximumValue / Math.Pow(10.0, curve.DigitsAfterDecimalPoint);
                row.Cells["Start Time"].Value = trend.StartTime;
                row.Cells["End Time"].Value = trend.EndTime;
                // SampleTime is shown times 100, so 5 displays as 500, the same factor of 100 that
                // Trend.EndTime uses.
                row.Cells["Sample Rate"].Value = (trend.SampleTime) * 100;
         
                // Tag is DataRows.Count read just after AddNew.
                row.Tag = m_grid.DataRows.Count;
                row.EndEdit();
                // The returned list holds the new rows in the order of trend.Curves.
                newAdded.Add(row);
            }

            // The first group's title is overwritten on every call. For example, it reads "Trend 3 -
            // ( 120 samples ) ", the shape CommonLogic.GetTrendNumberFromGroupTitle reads back.
            m_grid.Groups[0].Title = "Trend " + trend.TrendNumber.ToString() + " - ( " + trend.TotalNumberOfSamples.ToString() + " samples ) ";

            return newAdded;
        }

        //-----------------------------------------------------------------
        // Function Name: UpdateCheckBoxes(List<Curve> m_addedCurves)
        //-----------------------------------------------------------------
        internal void UpdateCheckBoxes(List<Curve> m_addedCurves)
        {
            // An empty list returns at once and leaves every check box as it was.
            if (m_addedCurves.Count == 0)
            {
                return;
            }

            List<string> curveName=new List<string>();

            // The trend number comes from the first curve only, so names are matched inside that
            // one trend. With curves A and B of trend 2, only the rows trend 2 / A and trend 2 / B
            // end up checked.
            int selectedTrendNumber = m_addedCurves[0].TrendNumber;

            foreach (Curve curve in m_addedCurves)
            {
                curveName.Add(curve.CurveName);
            }
            this.m_grid.SuspendLayout();
            // All boxes are cleared first, so rows outside the list end up unchecked.
            ClearAllCheckBoxes();
            foreach (DataRow row in m_grid.DataRows)
            { 
                if ((int)row.Cells["Trend Number"].Value == selectedTrendNumber && 
                    curveName.Contains((row.Cells["Curve Name"].Value.ToString())))
                {
                        row.Cells["a"].Value = true;
                }
            }
            this.m_grid.ResumeLayout(false);
            this.m_grid.PerformLayout();
        }
    }

}
