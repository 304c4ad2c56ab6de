using System;

namespace Evteria.DataTables
{
    /// <summary>
    /// Class that represents single data element
    /// Every Field acts according to it's define Type
    /// </summary>
    public class Field 
    {
        #region Private members

        // Field Current Value
        private Object m_Value;
        // Parent Cell
        private Cell m_ParentCell;
        // The index of the field in the collection
        private int m_FieldIndex;

        #endregion

        #region Constructor
        /// <summary>
        /// Default Constructor.
        /// Create a Field in the given cell,
        /// And assumes the default value of the cell's column
        /// </summary>
        /// <param name="parentCell">cell that holds the new field</param>
        /// <param name="fieldIndex">index of the field in the cell</param>
        public Field(Cell parentCell, int fieldIndex) 
        {
            this.m_ParentCell = parentCell;
            this.m_FieldIndex = fieldIndex;
            // The column of the parent cell acts as the validator and supplies the starting value.
            // A cell without a column makes construction throw UnexpectedError.
            IValidator validator = this.ParentCell.ParentCol;
            if (validator != null)
            {
                this.m_Value = validator.DefaultValue();
            }
            else
            {
                throw new DataTablesExceptions("Value Validator appears to be null", DataTablesExceptions.DataTablesException.UnexpectedError);
            }
        }
        #endregion

        internal Cell ParentCell
        {
            get { return this.m_ParentCell; }
        }

        
        #region Value Access Properties
        /// <summary>
        /// Field Value Property
        /// According to the Field Type, 
        /// Can Get/Set only specific Types that matches the Field Type.
        /// Else - Throws ValueTypeMisMatch Exception
        /// </summary>
        public Object Value
        {
            get
            {
                return this.m_Value;
            }
            set
            {
                IValidator validator = this.ParentCell.ParentCol;
                if (validator != null)
                {
                    // Validate throws on a rejected value before anything is stored, so m_Value
                    // and ValueChanged stay as they were. The stored value is the cast result, not
                    // the raw input.
                    Object validCastedValue = validator.Validate(value);
                    this.m_Value = validCastedValue;
                    // Set on every successful assignment, even when the new value equals the old
                    // one.
                    this.ParentCell.ValueChanged = true;
                }
                else
                {
                    throw new DataTablesExceptions("Value Validator appears to be null", DataTablesExceptions.DataTablesException.UnexpectedError);
                }
                
            }
        }
        #endregion

        public object DefaultValue
        {
            get
            {
                // Read from the column on each access rather than kept from construction.
                return ((IValidator)this.ParentCell.ParentCol).DefaultValue();
            }
        }

        /// <summary>
        /// Runs the column's validation without storing anything. On failure the exception message
        /// becomes the reason, and on success the reason is empty.
        /// </summary>
        public bool IsValidValue(object value, out string reason)
        {
            try
            {
                ((IValidator)this.ParentCell.ParentCol).Validate(value);
                reason = "";
                return true;
            }
            catch (Exception exc)
            {
                reason = exc.Message;
                return false;
            }
        }


        #region Internal Value Access Property

        /// <summary>
        /// Internal Field Value Property
        /// No Validations.
        /// Tag value will not be updated.
        /// Used only when tags read from PLC. 
        /// </summary>
        internal Object ValueInternal
        {
            set
            {
                // Only casts, with no range or length checks. ValueChanged is cleared so the cell
                // no longer counts as edited.
                IValidator validator = this.ParentCell.ParentCol;
                this.m_Value = validator.CastedValue(value);
                this.ParentCell.ValueChanged = false;
            }
        }
        #endregion

        public string Description
        {
            get
            {
                // Only the field index is passed, so the column alone decides the text.
                return ParentCell.ParentCol.GetFieldDescription(m_FieldIndex);
            }
        }
    }
}
