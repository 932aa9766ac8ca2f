namespace VK_Songs.Properties {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("VK_Songs.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string AboutProgramIconsUsed {
            get {
                return ResourceManager.GetString("AboutProgramIconsUsed", resourceCulture);
            }
        }
        
        public static string AboutProgramIconsUsedLicense {
            get {
                return ResourceManager.GetString("AboutProgramIconsUsedLicense", resourceCulture);
            }
        }
        
        public static string AboutProgramIconsUsedLicenseUrl {
            get {
                return ResourceManager.GetString("AboutProgramIconsUsedLicenseUrl", resourceCulture);
            }
        }
        
        public static string AboutProgramIconsUsedUrl {
            get {
                return ResourceManager.GetString("AboutProgramIconsUsedUrl", resourceCulture);
            }
        }
        
        public static string AboutProgramName {
            get {
                return ResourceManager.GetString("AboutProgramName", resourceCulture);
            }
        }
        
        public static string AboutProgramSiteText {
            get {
                return ResourceManager.GetString("AboutProgramSiteText", resourceCulture);
            }
        }
        
        public static string AboutProgramSiteUrl {
            get {
                return ResourceManager.GetString("AboutProgramSiteUrl", resourceCulture);
            }
        }
        
        public static string AboutProgramVersion {
            get {
                return ResourceManager.GetString("AboutProgramVersion", resourceCulture);
            }
        }
        
        public static string AboutProgramVKGroupText {
            get {
                return ResourceManager.GetString("AboutProgramVKGroupText", resourceCulture);
            }
        }
        
        public static string AboutProgramVKGroupUrl {
            get {
                return ResourceManager.GetString("AboutProgramVKGroupUrl", resourceCulture);
            }
        }
        
        public static string AccontVK {
            get {
                return ResourceManager.GetString("AccontVK", resourceCulture);
            }
        }
        
        public static string AddAudio {
            get {
                return ResourceManager.GetString("AddAudio", resourceCulture);
            }
        }
        
        public static string AddAudioSuccess {
            get {
                return ResourceManager.GetString("AddAudioSuccess", resourceCulture);
            }
        }
        
        public static string AddTrack {
            get {
                return ResourceManager.GetString("AddTrack", resourceCulture);
            }
        }
        
        public static string Albums {
            get {
                return ResourceManager.GetString("Albums", resourceCulture);
            }
        }
        
        public static string Artist {
            get {
                return ResourceManager.GetString("Artist", resourceCulture);
            }
        }
        
        public static string AuthorizationWindowTitle {
            get {
                return ResourceManager.GetString("AuthorizationWindowTitle", resourceCulture);
            }
        }
        
        public static string Back {
            get {
                return ResourceManager.GetString("Back", resourceCulture);
            }
        }
        
        public static string ButtonCancel {
            get {
                return ResourceManager.GetString("ButtonCancel", resourceCulture);
            }
        }
        
        public static string ButtonOK {
            get {
                return ResourceManager.GetString("ButtonOK", resourceCulture);
            }
        }
        
        public static string CloseProgram {
            get {
                return ResourceManager.GetString("CloseProgram", resourceCulture);
            }
        }
        
        public static string CounterEventNavigationFriends {
            get {
                return ResourceManager.GetString("CounterEventNavigationFriends", resourceCulture);
            }
        }
        
        public static string CounterEventNavigationGroups {
            get {
                return ResourceManager.GetString("CounterEventNavigationGroups", resourceCulture);
            }
        }
        
        public static string CounterEventNavigationMyMusic {
            get {
                return ResourceManager.GetString("CounterEventNavigationMyMusic", resourceCulture);
            }
        }
        
        public static string CounterEventNavigationPopularGenreMusic {
            get {
                return ResourceManager.GetString("CounterEventNavigationPopularGenreMusic", resourceCulture);
            }
        }
        
        public static string CounterEventNavigationPopularMusic {
            get {
                return ResourceManager.GetString("CounterEventNavigationPopularMusic", resourceCulture);
            }
        }
        
        public static string CounterEventNavigationRecomendationsMusic {
            get {
                return ResourceManager.GetString("CounterEventNavigationRecomendationsMusic", resourceCulture);
            }
        }
        
        public static string CounterEventNavigationSetting {
            get {
                return ResourceManager.GetString("CounterEventNavigationSetting", resourceCulture);
            }
        }
        
        public static string DeleteAudio {
            get {
                return ResourceManager.GetString("DeleteAudio", resourceCulture);
            }
        }
        
        public static string DeleteAudioQuestion {
            get {
                return ResourceManager.GetString("DeleteAudioQuestion", resourceCulture);
            }
        }
        
        public static string DeleteTrack {
            get {
                return ResourceManager.GetString("DeleteTrack", resourceCulture);
            }
        }
        
        public static string EditError {
            get {
                return ResourceManager.GetString("EditError", resourceCulture);
            }
        }
        
        public static string EditSuccess {
            get {
                return ResourceManager.GetString("EditSuccess", resourceCulture);
            }
        }
        
        public static string EditTrack {
            get {
                return ResourceManager.GetString("EditTrack", resourceCulture);
            }
        }
        
        public static string exit {
            get {
                return ResourceManager.GetString("exit", resourceCulture);
            }
        }
        
        public static string FriendsMusic {
            get {
                return ResourceManager.GetString("FriendsMusic", resourceCulture);
            }
        }
        
        public static string FriendsSelect {
            get {
                return ResourceManager.GetString("FriendsSelect", resourceCulture);
            }
        }
        
        public static string Genre {
            get {
                return ResourceManager.GetString("Genre", resourceCulture);
            }
        }
        
        public static string GroupsMusic {
            get {
                return ResourceManager.GetString("GroupsMusic", resourceCulture);
            }
        }
        
        public static string GroupsSelect {
            get {
                return ResourceManager.GetString("GroupsSelect", resourceCulture);
            }
        }
        
        public static string LikePostSuccess {
            get {
                return ResourceManager.GetString("LikePostSuccess", resourceCulture);
            }
        }
        
        public static string LikeWallText {
            get {
                return ResourceManager.GetString("LikeWallText", resourceCulture);
            }
        }
        
        public static string LikeWindowButtonText {
            get {
                return ResourceManager.GetString("LikeWindowButtonText", resourceCulture);
            }
        }
        
        public static string LikeWindowText {
            get {
                return ResourceManager.GetString("LikeWindowText", resourceCulture);
            }
        }
        
        public static string LoadAlbumsFailed {
            get {
                return ResourceManager.GetString("LoadAlbumsFailed", resourceCulture);
            }
        }
        
        public static string LoadAudioFailed {
            get {
                return ResourceManager.GetString("LoadAudioFailed", resourceCulture);
            }
        }
        
        public static string LoadFriendsFailed {
            get {
                return ResourceManager.GetString("LoadFriendsFailed", resourceCulture);
            }
        }
        
        public static string LoadGroupsFailed {
            get {
                return ResourceManager.GetString("LoadGroupsFailed", resourceCulture);
            }
        }
        
        public static string LoadSearchAudioFailed {
            get {
                return ResourceManager.GetString("LoadSearchAudioFailed", resourceCulture);
            }
        }
        
        public static string MainWindowTitle {
            get {
                return ResourceManager.GetString("MainWindowTitle", resourceCulture);
            }
        }
        
        public static string MusicFromThePage {
            get {
                return ResourceManager.GetString("MusicFromThePage", resourceCulture);
            }
        }
        
        public static string MusicFromTheWall {
            get {
                return ResourceManager.GetString("MusicFromTheWall", resourceCulture);
            }
        }
        
        public static string MyMusic {
            get {
                return ResourceManager.GetString("MyMusic", resourceCulture);
            }
        }
        
        public static string NextTrack {
            get {
                return ResourceManager.GetString("NextTrack", resourceCulture);
            }
        }
        
        public static string NoAlbums {
            get {
                return ResourceManager.GetString("NoAlbums", resourceCulture);
            }
        }
        
        public static string NoShowInSearch {
            get {
                return ResourceManager.GetString("NoShowInSearch", resourceCulture);
            }
        }
        
        public static string NotifyIconText {
            get {
                return ResourceManager.GetString("NotifyIconText", resourceCulture);
            }
        }
        
        public static string NoWallMusic {
            get {
                return ResourceManager.GetString("NoWallMusic", resourceCulture);
            }
        }
        
        public static string Pause {
            get {
                return ResourceManager.GetString("Pause", resourceCulture);
            }
        }
        
        public static string Play {
            get {
                return ResourceManager.GetString("Play", resourceCulture);
            }
        }
        
        public static string PopularMusic {
            get {
                return ResourceManager.GetString("PopularMusic", resourceCulture);
            }
        }
        
        public static string PreviousTrack {
            get {
                return ResourceManager.GetString("PreviousTrack", resourceCulture);
            }
        }
        
        public static string ProgramSettings {
            get {
                return ResourceManager.GetString("ProgramSettings", resourceCulture);
            }
        }
        
        public static string RecommendationsMusic {
            get {
                return ResourceManager.GetString("RecommendationsMusic", resourceCulture);
            }
        }
        
        public static string RepeatTrack {
            get {
                return ResourceManager.GetString("RepeatTrack", resourceCulture);
            }
        }
        
        public static string RestartProgram {
            get {
                return ResourceManager.GetString("RestartProgram", resourceCulture);
            }
        }
        
        public static string Save {
            get {
                return ResourceManager.GetString("Save", resourceCulture);
            }
        }
        
        public static string SearchQuery {
            get {
                return ResourceManager.GetString("SearchQuery", resourceCulture);
            }
        }
        
        public static string SearchText {
            get {
                return ResourceManager.GetString("SearchText", resourceCulture);
            }
        }
        
        public static string SelectGenre {
            get {
                return ResourceManager.GetString("SelectGenre", resourceCulture);
            }
        }
        
        public static string SettingAboutProgram {
            get {
                return ResourceManager.GetString("SettingAboutProgram", resourceCulture);
            }
        }
        
        public static string SettingsBasic {
            get {
                return ResourceManager.GetString("SettingsBasic", resourceCulture);
            }
        }
        
        public static string SettingsCheckUpdates {
            get {
                return ResourceManager.GetString("SettingsCheckUpdates", resourceCulture);
            }
        }
        
        public static string SettingsColorScheme {
            get {
                return ResourceManager.GetString("SettingsColorScheme", resourceCulture);
            }
        }
        
        public static string SettingsHidePlayerIn {
            get {
                return ResourceManager.GetString("SettingsHidePlayerIn", resourceCulture);
            }
        }
        
        public static string SettingsHidePlayerInTaskBar {
            get {
                return ResourceManager.GetString("SettingsHidePlayerInTaskBar", resourceCulture);
            }
        }
        
        public static string SettingsHidePlayerInTray {
            get {
                return ResourceManager.GetString("SettingsHidePlayerInTray", resourceCulture);
            }
        }
        
        public static string SettingsNeedRestart {
            get {
                return ResourceManager.GetString("SettingsNeedRestart", resourceCulture);
            }
        }
        
        public static string SettingsSave {
            get {
                return ResourceManager.GetString("SettingsSave", resourceCulture);
            }
        }
        
        public static string SettingsSaveSuccess {
            get {
                return ResourceManager.GetString("SettingsSaveSuccess", resourceCulture);
            }
        }
        
        public static string SettingsShowMusicInStatus {
            get {
                return ResourceManager.GetString("SettingsShowMusicInStatus", resourceCulture);
            }
        }
        
        public static string ShareWithFriends {
            get {
                return ResourceManager.GetString("ShareWithFriends", resourceCulture);
            }
        }
        
        public static string ShareWithFriendsText {
            get {
                return ResourceManager.GetString("ShareWithFriendsText", resourceCulture);
            }
        }
        
        public static string ShowSilimar {
            get {
                return ResourceManager.GetString("ShowSilimar", resourceCulture);
            }
        }
        
        public static string SoundOnOff {
            get {
                return ResourceManager.GetString("SoundOnOff", resourceCulture);
            }
        }
        
        public static string TextTrack {
            get {
                return ResourceManager.GetString("TextTrack", resourceCulture);
            }
        }
        
        public static string Title {
            get {
                return ResourceManager.GetString("Title", resourceCulture);
            }
        }
        
        public static string UpdatesCheckFailed {
            get {
                return ResourceManager.GetString("UpdatesCheckFailed", resourceCulture);
            }
        }
        
        public static string UpdatesNewUpdate {
            get {
                return ResourceManager.GetString("UpdatesNewUpdate", resourceCulture);
            }
        }
        
        public static string VKError15 {
            get {
                return ResourceManager.GetString("VKError15", resourceCulture);
            }
        }
        
        public static string VKError200 {
            get {
                return ResourceManager.GetString("VKError200", resourceCulture);
            }
        }
        
        public static string VKError201 {
            get {
                return ResourceManager.GetString("VKError201", resourceCulture);
            }
        }
        
        public static string VKError203 {
            get {
                return ResourceManager.GetString("VKError203", resourceCulture);
            }
        }
    }
}
