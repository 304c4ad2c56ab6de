/*
 * Enumerations with explicit integer values for SD file kinds, checksum sizes and placement,
 * projections, error handling, export results, main-form messages and help topics.
 */
namespace VelmeVan
{
	public enum enSdFileType : int
	{
		/// <summary>
		/// Undefined is -1, below every file kind, which run from zero.
		/// </summary>
		eSFT_Undefined = -1,
		eSFT_LogToSD = 0,
		eSFT_DTtoSD = 1,
		eSFT_Alarms = 2,
		eSFT_UTRtoUSD = 3
	}

	public enum enChecksumSize : int
	{
		/// <summary>
		/// Each value equals the number in the member name.
		/// </summary>
		eCS_2 = 2,
		eCS_4 = 4,
		eCS_8 = 8
	}


	public enum enChecksumLocation : int
	{
		eCL_StartVector = 1,
		eCL_EndVector = 2
	}

	public enum enProjection : int
	{
		eP_2D = 0,
		eP_Perspective = 1,
		eP_Orthogonal = 2
	}

	public enum enErrorType : int
	{
		eET_Abort = 0,
		eET_Skip = 1
	}

	public enum enExportReport : int
	{
		eER_NoError = 0,
		eER_Canceled = 1,
		eER_Busy = 2,
		eER_Error = 3
	}

	public enum enMainFormMsgCode : int
	{
		eMFMC_TrendPlayStart = 0,
		eMFMC_TrendPlayStop = 1
	}

	public enum enHelpFileMapIndex : int
	{
		eHFMI_Main = 0,
		eHFMI_ConvertWizard = 1,
		eHFMI_FormatTool = 2,
		eHFMI_DbSErvice = 3,
		eHFMI_Trends = 4
	}
}
