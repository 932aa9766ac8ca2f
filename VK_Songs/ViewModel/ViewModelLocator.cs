/*
 * Holds lazily created view models and the player service for bindings to reach. Most of them are
 * static, so one instance is shared across the whole application. SettingsViewModel is the
 * exception: it sits in an instance field, so each ViewModelLocator gets its own settings view
 * model, built on that locator's first read.
 */
using VK_Songs.Services;

namespace VK_Songs.ViewModel
{
    /// <summary>
    /// This class contains static references to all the view models in the
    /// application and provides an entry point for the bindings.
    /// </summary>
    public class ViewModelLocator
    {
        /// <summary>
        /// Instance field, so a second locator builds a second SettingsViewModel, with its own VK
        /// profile request and commands.
        /// </summary>
        private System.Lazy<SettingsViewModel> _settingsViewModel = new System.Lazy<SettingsViewModel>(() =>
        {
            return new SettingsViewModel();
        });

        public ViewModelLocator()
        {
        }

        /// <summary>
        /// Lazy&lt;T&gt; built from a factory alone uses its thread-safe mode, so MainViewModel is
        /// constructed at most once even under concurrent first reads. If the constructor throws,
        /// that exception is cached and thrown again on every later read.
        /// </summary>
        private static System.Lazy<MainViewModel> _mainViewModel = new System.Lazy<MainViewModel>(() =>
        {
            return new MainViewModel();
        });

        /// <summary>
        /// Gets the MainViewModel property.
        /// </summary>
        public static MainViewModel MainViewModel
        {
            get
            {
                // The first read runs the MainViewModel constructor, and every later read returns
                // that same object.
                return _mainViewModel.Value;
            }
        }

        private static System.Lazy<MusicViewModel> _musicViewModel = new System.Lazy<MusicViewModel>(() =>
        {
            return new MusicViewModel();
        });

        /// <summary>
        /// Gets the MusicViewModel property.
        /// </summary>
        public static MusicViewModel MusicViewModel
        {
            get
            {
                // Shared across the application, so every view bound here sees the same
                // MusicViewModel.
                return _musicViewModel.Value;
            }
        }

        private static System.Lazy<FriendsViewModel> _friendsViewModel = new System.Lazy<FriendsViewModel>(() =>
        {
            return new FriendsViewModel();
        });

        /// <summary>
        /// Gets the FriendsViewModel property.
        /// </summary>
        public static FriendsViewModel FriendsViewModel
        {
            get
            {
                return _friendsViewModel.Value;
            }
        }

        private static System.Lazy<GroupsViewModel> _groupsViewModel = new System.Lazy<GroupsViewModel>(() =>
        {
            return new GroupsViewModel();
        });

        /// <summary>
        /// Gets the GroupsViewModel property.
        /// </summary>
        public static GroupsViewModel GroupsViewModel
        {
            get
            {
                return _groupsViewModel.Value;
            }
        }

        private static System.Lazy<PopularViewModel> _popularViewModel = new System.Lazy<PopularViewModel>(() =>
        {
            return new PopularViewModel();
        });

        /// <summary>
        /// Gets the PopularViewModel property.
        /// </summary>
        public static PopularViewModel PopularViewModel
        {
            get
            {
                return _popularViewModel.Value;
            }
        }

        private static System.Lazy<RecommendationsViewModel> _recommendationsViewModel = new System.Lazy<RecommendationsViewModel>(() =>
        {
            return new RecommendationsViewModel();
        });

        /// <summary>
        /// Gets the RecommendationsViewModel property.
        /// </summary>
        public static RecommendationsViewModel RecommendationsViewModel
        {
            get
            {
                return _recommendationsViewModel.Value;
            }
        }

        private static System.Lazy<SearchViewModel> _searchViewModel = new System.Lazy<SearchViewModel>(() =>
        {
            return new SearchViewModel();
        });

        /// <summary>
        /// Gets the SearchViewModel property.
        /// </summary>
        public static SearchViewModel SearchViewModel
        {
            get
            {
                return _searchViewModel.Value;
            }
        }

        private static System.Lazy<EditAudioViewModel> _editAudioViewModel = new System.Lazy<EditAudioViewModel>(() =>
        {
            return new EditAudioViewModel();
        });

        /// <summary>
        /// Gets the EditAudioViewModel property.
        /// </summary>
        public static EditAudioViewModel EditAudioViewModel
        {
            get
            {
                // EditAudioView stores its audio on this shared instance, so the last view opened
                // decides which audio it holds.
                return _editAudioViewModel.Value;
            }
        }
        /// <summary>
        /// Unlike the other accessors this one is not static, so bindings must reach it through a
        /// locator instance.
        /// </summary>
        public SettingsViewModel SettingsViewModel
        {
            get
            {
                return _settingsViewModel.Value;
            }
        }

        /// <summary>
        /// Created on first read of PlayerService, like the view models above.
        /// </summary>
        private static System.Lazy<PlayerService> _playerService = new System.Lazy<PlayerService>(() =>
        {
            return new PlayerService();
        });

        public static PlayerService PlayerService
        {
            get
            {
                return _playerService.Value;
            }
        }
    }
}
