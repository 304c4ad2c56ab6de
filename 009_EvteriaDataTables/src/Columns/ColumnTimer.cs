/*
 * Defines a column of unsigned 32-bit values, converted with Convert.ToUInt32, with failures
 * reported as ValueTypeMisMatch.
 */
using System;

namespace Evteria.DataTables.Columns
{
   /// <summary>
   /// Represents a timer column of DataTables
   /// </summary>
   public class ColumnTimer
      : Column
   {
      #region CTOR
      public ColumnTimer(Table parentTable, int colIndex)
      {
         SetParentTable = parentTable;
         ColIndex = colIndex;
      }
      #endregion


      protected override object validate(object value)
      {
         try
         {
            // Values such as -1, 4294967296 or non-numeric text throw, and 2.5 rounds to 2.
            return Convert.ToUInt32(value);
         }
         catch
         {
            throw new DataTablesExceptions("The given value does not match the column type",
                                           DataTablesExceptions.DataTablesException.ValueTypeMisMatch);
         }
      }

      protected override object defaultValue()
      {
         // The cast keeps the default a UInt32 like validated values, not a boxed int.
         return (UInt32) 0;
      }

      protected override object castedValue(object value)
      {
         return Convert.ToUInt32(value);
      }
   }
}
