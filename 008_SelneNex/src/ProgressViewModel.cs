namespace SelneNex
{
    /// <summary>
    /// Progress (0 to 100) of indexing a .udt file, for a progress bar to bind to.
    /// </summary>
    public class ProgressViewModel : ViewModelBase
    {
        private int _progress;

        public int Progress
        {
            get { return _progress; }
            set
            {
                _progress = value;
                OnPropertyChanged("Progress");
            }
        }
    }
}
