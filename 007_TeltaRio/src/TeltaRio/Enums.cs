/*
 * Declares the wizard's page indices and its run styles; page values count up from zero in
 * declaration order, so inserting or reordering members changes their numbers.
 */
namespace TeltaRio
{
    /// <summary>
    /// Wizard page indices.
    /// </summary>
    public enum enPageIndex
    {
        ePI_Welcome,
        ePI_Backup,
        ePI_Format,
        ePI_StyleSelection,
        ePI_LogFileSelector,
        ePI_LogResolver,
        ePI_wizPageDTFileSelector,
        ePI_wizPageDTResolver,
        ePI_AlarmsFileSelector,
        ePI_AlarmResolver,
        ePI_wizPageUTRFileSelector,
        ePI_wizPageUTRResolver
    }

    /// <summary>
    /// Wizard styles.
    /// </summary>
    public enum enWizardStyle
    {
        /// <summary>
        /// At minus one, so eWS_LogToSD follows as zero.
        /// </summary>
        eWS_Undefined = -1,
        eWS_LogToSD,
        eWS_DTtoSD,
        eWS_Alarms,
        eWS_UTRtoUSD
    }
}
