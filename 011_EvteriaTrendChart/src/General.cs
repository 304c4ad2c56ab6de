namespace Evteria.TrendChart
{
    //================================================================================
    //  CLASS: General
    //================================================================================
    class General
    {

        #region Enums

        /// <summary>
        /// Curve header lines carry these numeric codes, so existing values must keep their
        /// numbers. Codes 13, 14, 18, 33, 47 to 59 and 61 to 63 are unassigned.
        /// </summary>
        public enum enOperandType
        {

            /// @brief default 
            eOT_Undefined = 0,
            /// @brief configurable memory bit
            eOT_MemoryBit = 1,
            /// @brief SB
            eOT_SystemBit = 2,
            /// @brief configurable memory word
            eOT_MemoryInt = 3,
            /// @brief SI
            eOT_SystemInt = 4,
            /// @brief ML
            eOT_MemoryLong = 5,
            /// @brief SL
            eOT_SystemLong = 6,
            /// @brief configurable memory float
            eOT_MemoryFloat = 7,
            /// @brief SF
            eOT_SystemFloat = 8,
            /// @brief I
            eOT_INPUT = 9,
            /// @brief O
            eOT_OUTPUT = 10,
            /// @brief T - PLC timer Type ('OnDelayTimer' or 'OffDelayTimer')
            eOT_TIMER = 11,
            /// @brief C - PLC counter Type ('UpCounter' or 'Do nothing counter')
            eOT_Counter = 12,
            /// @brief floating point constant  used in instructions with float operand types
            eOT_ConstFloat = 15,
            /// @brief double word
            eOT_DW = 16,
            /// @brief rtc commands
            eOT_RTC = 17,
            /// @brief hour command
            eOT_HOUR = 19,
            /// @brief day of the week command
            eOT_DAY_OF_THE_WEEK = 20,
            /// @brief day of the month command
            eOT_DAY_OF_THE_MONTH = 21,
            /// @brief month command
            eOT_MONTH = 22,
            /// @brief year command
            eOT_YEAR = 23,
            /// @brief eg. bit operations with XB.mb.3
            eOT_LADDER_BIT = 24,
            /// @brief eg. int operations with XB.mi.8
            eOT_LADDER_INT = 25,
            /// @brief eg. SB.nsb.1
            eOT_NETWORK_SYSTEM_BIT = 26,
            /// @brief eg. I.6.n
            eOT_NETWORK_INPUT = 27,
            /// @brief eg. SI.16.nsi
            eOT_NETWORK_SYSTEM_INT = 28,
            /// @brief label jump command
            eOT_JumpToLabel = 29,
            /// @brief go to page command
            eOT_JumpToHmiPage = 30,
            /// @brief call subroutine command
            eOT_CallSub = 31,
            /// @brief return 
            eOT_Return = 32,
            /// @brief Signed version - DO: use only for newer types of operands
            eOT_ConstSigned = 34,
            /// @brief Unsigned version - DO: use only for newer types of operands
            eOT_ConstUnsigned = 35,
            /// @brief system DW
            eOT_SystemDW = 36,
            /// @brief Same as eOT_ConstSigned (needed for downwards compatibility)
            eOT_DirectSignedConst = 37,
            /// @brief Same as eOT_ConstUnsigned (needed for downwards compatibility)
            eOT_DirectUnsignedConst = 38,
            /// @brief TP
            eOT_Timer_Preset = 39,
            /// @brief Util
            eOT_Util = 40,
            /// @brief Function Block
            eOT_FunctionBlock = 41,
            /// @brief Function Block with extended mode support
            eOT_FunctionBlockEx = 42,
            /// @brief Util with extended mode support
            eOT_UtilExtended = 43,
            /// @brief TC
            eOT_Timer_Current = 44,
            /// @brief CC
            eOT_Counter_Current = 45,
            /// @brief CP
            eOT_Counter_Preset = 46,
            /// @brief Util with data2 being coefficient numerator and divisor
            eot_RloUtil = 60,
            /// @brief FB
            eOT_FastBit = 64,
            /// @brief FI
            eOT_FastInt = 65,
            /// @brief FL
            eOT_FastLong = 66,
            /// @brief FDW
            eOT_FastDW = 67,
        };

        #endregion


        //--------------------------------------------------------------------
        //  Function Name:      OperantTypeToString(ushort pOpType)
        //--------------------------------------------------------------------
        public static string OperantTypeToString(ushort pOpType)
        {
            // Every integer overload casts to the enum without a range check. Unassigned values,
            // including negative shorts, end up as "Undefined".
            return OperantTypeToString((enOperandType)pOpType);
        }

        public static string OperantTypeToString(short pOpType)
        {
            return OperantTypeToString((enOperandType)pOpType);
        }

        //--------------------------------------------------------------------
        //  Function Name:      OperantTypeToString(uint pOpType)
        //--------------------------------------------------------------------
        public static string OperantTypeToString(uint pOpType)
        {
            return OperantTypeToString((enOperandType)pOpType);
        }

        //--------------------------------------------------------------------
        //  Function Name:      OperantTypeToString(int pOpType)
        //--------------------------------------------------------------------
        public static string OperantTypeToString(int pOpType)
        {
            return OperantTypeToString((enOperandType)pOpType);
        }

        //--------------------------------------------------------------------
        //  Function Name:      OperantTypeToString(enOperandType pOpType)
        //--------------------------------------------------------------------
        public static string OperantTypeToString(enOperandType pOpType)
        {
            string operandType = "Undefined";

            // Codes with no case here map to "Undefined", for example RTC, ladder, jump and util
            // types.
            switch (pOpType)
            {
                case (General.enOperandType.eOT_MemoryBit): { operandType = "MB"; break; }
                case (General.enOperandType.eOT_SystemBit): { operandType = "SB"; break; }
                case (General.enOperandType.eOT_MemoryInt): { operandType = "MI"; break; }
                case (General.enOperandType.eOT_SystemInt): { operandType = "SI"; break; }
                case (General.enOperandType.eOT_MemoryLong): { operandType = "ML"; break; }
                case (General.enOperandType.eOT_SystemLong): { operandType = "SL"; break; }
                case (General.enOperandType.eOT_MemoryFloat): { operandType = "MF"; break; }
                case (General.enOperandType.eOT_SystemFloat): { operandType = "SF"; break; }
                case (General.enOperandType.eOT_INPUT): { operandType = "I"; break; }
                case (General.enOperandType.eOT_OUTPUT): { operandType = "O"; break; }
                case (General.enOperandType.eOT_TIMER): { operandType = "T"; break; }
                case (General.enOperandType.eOT_Counter): { operandType = "C"; break; }
                case (General.enOperandType.eOT_ConstFloat): { operandType = "#F"; break; }
                case (General.enOperandType.eOT_DW): { operandType = "DW"; break; }
                // The newer constant codes and their compatibility twins must keep showing the
                // same name.
                case (General.enOperandType.eOT_ConstSigned):
                case (General.enOperandType.eOT_DirectSignedConst): { operandType = "#D"; break; }
                case (General.enOperandType.eOT_ConstUnsigned):
                case (General.enOperandType.eOT_DirectUnsignedConst): { operandType = "#UnD"; break; }
                case (General.enOperandType.eOT_SystemDW): { operandType = "SDW"; break; }
                case (General.enOperandType.eOT_Timer_Preset): { operandType = "TP"; break; }
                case (General.enOperandType.eOT_Timer_Current): { operandType = "TC"; break; }
                case (General.enOperandType.eOT_Counter_Current): { operandType = "CC"; break; }
                case (General.enOperandType.eOT_Counter_Preset): { operandType = "CP"; break; }
                case (General.enOperandType.eOT_FastBit): { operandType = "FB"; break; }
                case (General.enOperandType.eOT_FastInt): { operandType = "FI"; break; }
                case (General.enOperandType.eOT_FastLong): { operandType = "FL"; break; }
                case (General.enOperandType.eOT_FastDW): { operandType = "FDW"; break; }
                default: { break; }
            }
            return operandType;
        }

    }//END of class General

}
