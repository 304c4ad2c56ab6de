namespace TeltaRio
{
    /// <summary>
    /// One progress report of SdFolderConverter: the range (SetMinMax), the current file and count
    /// (ProgressChanged) or the end of a phase (Completed).
    /// </summary>
    public class RequestProgress
    {
        public enum en_NotificationType
        {
            SetMinMax,
            ProgressChanged,
            Completed
        }

        public int Minimum { get; set; }
        public int Maximum { get; set; }
        public int Value { get; set; }
        public string Text { get; set; }
        public en_NotificationType NotificationType { get; set; }
    }
}
