namespace Updater.ViewModel
{
    /// <summary>
    /// This class contains static references to all the view models in the
    /// application and provides an entry point for the bindings.
    /// </summary>
    public class ViewModelLocator
    {
        /// <summary>
        /// Built once on first read of Main; Lazy's default mode is thread-safe, so every caller
        /// shares this instance.
        /// </summary>
        static System.Lazy<MainViewModel> main = new System.Lazy<MainViewModel>(() => {
            return new MainViewModel();
        });

        public static MainViewModel Main
        {
            get
            {
                return main.Value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the ViewModelLocator class.
        /// </summary>
        public ViewModelLocator()
        {
        }
    }
}
