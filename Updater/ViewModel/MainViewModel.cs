/*
 * Downloads, checks and installs an update archive, and reports progress through change-notifying
 * properties. StartUpdate reads an XML document from the configured check URL, takes the download
 * URL and MD5 sum from it, and starts an asynchronous download into the startup folder. The
 * completion handler then calls InstalUpdate, which checks the hash, ends running instances of the
 * main program, unpacks the archive over the startup folder, deletes it, starts the program and
 * shuts the updater down. A failure at any stage sets IsMessageShow, and several failures also
 * send the exception to the Metrica error counter. The URL and hash fields are filled by
 * StartUpdate and read only after the download finishes, so the steps must run in that order.
 */
using System;
using System.Net;
using System.IO;
using System.Text;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System.Xml.Linq;
using Updater.Properties;
using System.Windows;

using ICSharpCode.SharpZipLib.Zip;

using System.Security.Cryptography;
using System.Diagnostics;
using System.Threading;
using Yandex.Metrica;

namespace Updater.ViewModel
{
    public class MainViewModel : ViewModelBase
    {
        const string updArchiveName = @"\updates.zip";

        /// <summary>
        /// Shared retry count for CloseVKSongs; it is never reset, so it limits retries for the
        /// whole process, not for each call.
        /// </summary>
        static int closeVKSongsCount;

        readonly string rootDir = System.Windows.Forms.Application.StartupPath;

        /// <summary>
        /// Set from the "download" element in StartUpdate and passed to LoadUpdate.
        /// </summary>
        Uri downloadUpdateUrl;
        /// <summary>
        /// Expected hash text from the "md5" element; InstalUpdate compares it, ignoring case, with
        /// the downloaded archive.
        /// </summary>
        string md5HashSum;

        public RelayCommand ExitCommand { get; private set; }

        string isActionText;
        public string IsActionText
        {
            get { return isActionText; }
            set { isActionText = value; RaisePropertyChanged("IsActionText"); }
        }

        bool isIndeterminate;
        public bool IsIndeterminate
        {
            get { return isIndeterminate; }
            set { isIndeterminate = value; RaisePropertyChanged("IsIndeterminate"); }
        }

        int loadFileProgress;
        public int LoadFileProgress
        {
            get { return loadFileProgress; }
            set { loadFileProgress = value; RaisePropertyChanged("LoadFileProgress"); }
        }

        bool isMessageShow;
        public bool IsMessageShow
        {
            get { return isMessageShow; }
            set { isMessageShow = value; RaisePropertyChanged("IsMessageShow"); }
        }

        /// <summary>
        /// The default text is the generic error, so any path that only sets IsMessageShow shows
        /// it; only the no-updates case in StartUpdate replaces it.
        /// </summary>
        string isMessageText = Resources.UpdateError;
        public string IsMessageText
        {
            get { return isMessageText; }
            set { isMessageText = value; RaisePropertyChanged("IsMessageText"); }
        }

        public MainViewModel()
        {
            ExitCommand = new RelayCommand(() => UpdaterExit());
        }

        /// <summary>
        /// Runs synchronously on the caller's thread, here the window's Loaded handler, and blocks
        /// while the change log downloads.
        /// </summary>
        public void StartUpdate()
        {
            IsIndeterminate = true;
            IsActionText = Resources.UpdateLoadInfo;

            try
            {
                HttpWebRequest changeLogRequest = (HttpWebRequest)HttpWebRequest.Create(Settings.Default.CheckUrl);
                changeLogRequest.UserAgent = "VK Songs 2.5 Updater";

                string changeLogResult;
                using (HttpWebResponse changeLogResponse = (HttpWebResponse)changeLogRequest.GetResponse())
                using (StreamReader changeLogReader = new StreamReader(changeLogResponse.GetResponseStream()))
                    changeLogResult = changeLogReader.ReadToEnd();

                XDocument xmlVersionFile = XDocument.Parse(changeLogResult);
                // Elements are scanned in document order. Unknown names are ignored, and a later
                // duplicate overwrites an earlier value.
                foreach (XElement item in xmlVersionFile.Root.Elements())
                {
                    switch (item.Name.ToString())
                    {
                        case "download":
                            {
                                // An empty download element means no update is available: the
                                // no-updates text is shown and the method returns before any
                                // download starts.
                                if (item.Value == "") 
                                { 
                                    IsMessageShow = true;
                                    IsMessageText = Resources.UpdateNoUpdates;
                                    return;
                                }
                                downloadUpdateUrl = new Uri(item.Value);
                                break;
                            }
                        case "md5":
                            {
                                md5HashSum = item.Value;
                                break;
                            }
                    }
                }
                // If there was no download element, the URL is still null; the download call then
                // throws inside LoadUpdate, which handles the exception.
                LoadUpdate(downloadUpdateUrl);
            }
            catch (Exception UpdaterException)
            {
                IsMessageShow = true;
                Counter.ReportError(Resources.CounterSendError, UpdaterException);
            }
        }

        void LoadUpdate(Uri LoadUrl)
        {
            // The download has a known percentage, so indeterminate mode is turned off before the
            // progress events start setting LoadFileProgress.
            IsIndeterminate = false;
            IsActionText = Resources.UpdateLoadUpdate;
            try
            {
                WebClient client = new WebClient();
                client.Headers.Add("User-Agent: VK Songs 2.5 Updater");
                client.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(loadUpdate_DownloadFileCompleted);
                client.DownloadProgressChanged += new DownloadProgressChangedEventHandler(loadUpdate_DownloadProgressChanged);
                // Returns at once; the completion handler carries on with the install.
                client.DownloadFileAsync(LoadUrl, rootDir + updArchiveName);
            }
            catch (Exception DownloadFileException)
            {
                IsMessageShow = true;
                Counter.ReportError(Resources.CounterSendError, DownloadFileException);
            }
        }
        void InstalUpdate()
        {
            // If the archive is missing after a successful download, the updater exits without
            // starting the program.
            if (!File.Exists(rootDir + updArchiveName))
            {
                UpdaterExit();
                return;
            }

            // Each of the 16 hash bytes becomes two lowercase hex digits, e.g. 0x0A gives "0a", so
            // the result has 32 characters. Both sides are lowercased, so the server's sum may use
            // either case. A mismatch stops the install before anything is closed or unpacked.
            if (this.md5HashSum != string.Empty)
            {
                FileStream check = new FileStream(rootDir + updArchiveName, System.IO.FileMode.Open);
                MD5 md5 = new MD5CryptoServiceProvider();

                byte[] fileData = md5.ComputeHash(check);
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < fileData.Length; i++)
                {
                    sb.Append(fileData[i].ToString("x2"));
                }
                check.Close();
                if (sb.ToString().ToLower() != md5HashSum.ToLower())
                {
                    IsMessageShow = true;
                    return;
                }
            }
            // Running instances are ended before unpacking so that their files can be overwritten.
            CloseVKSongs();
            if (!UnpackUpdate())
            {
                return;
            }
            
            // The archive is removed only after a successful unpack. If the delete fails, the
            // program is not started and the error message is shown.
            if(File.Exists(rootDir + updArchiveName))
            {
                try
                {
                    File.Delete(rootDir + updArchiveName);
                }
                catch
                {
                    IsMessageShow = true;
                    return;
                }
            }
            Process.Start(rootDir + @"\VK Songs.exe");
            UpdaterExit();
        }
        /// <summary>
        /// Kills every process whose lowercased name matches the main program's, waits one second
        /// and scans again. Each process still found raises the shared counter and starts a
        /// recursive retry, and once the counter passes three the method shows the error and gives
        /// up. An exception while killing or scanning is reported and shown.
        /// </summary>
        void CloseVKSongs()
        {
            if (closeVKSongsCount > 3)
            {
                IsMessageShow = true;
                return;
            }
            Process[] currentProc = Process.GetProcesses();
            try
            {
                foreach (Process item in currentProc)
                {
                    if (item.ProcessName.ToLower() == "vk songs")
                    {
                        item.Kill();
                    }
                }
                Thread.Sleep(1000);
                foreach (Process item in Process.GetProcesses())
                {
                    if (item.ProcessName.ToLower() == "vk songs")
                    {
                        closeVKSongsCount++;
                        CloseVKSongs();
                    }
                }
            }
            catch (Exception CloseVKSongsException)
            {
                IsMessageShow = true;
                Counter.ReportError(Resources.CounterSendError, CloseVKSongsException);
            }
        }
        /// <summary>
        /// Returns false only when an exception is caught; a missing archive counts as success,
        /// with nothing extracted.
        /// </summary>
        bool UnpackUpdate()
        {
            IsIndeterminate = true;
            IsActionText = Resources.UpdateUnpackingArchive;

            try
            {
                if (File.Exists(rootDir + updArchiveName))
                {
                    using (ZipInputStream archive = new ZipInputStream(File.OpenRead(rootDir + updArchiveName)))
                    {
                        ZipEntry zipArchiveEntry;
                        // Файлы архива пишутся только внутрь папки программы
                        string rootPath = System.IO.Path.GetFullPath(rootDir) + System.IO.Path.DirectorySeparatorChar;
                        while ((zipArchiveEntry = archive.GetNextEntry()) != null)
                        {
                            // GetFullPath resolves ".." segments, so an entry such as ..\x.dll
                            // lands outside rootPath and the check below rejects it. The exception
                            // stops the whole unpack, and files already extracted stay in place.
                            string entryPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(rootDir, zipArchiveEntry.Name));
                            if (!entryPath.StartsWith(rootPath))
                            {
                                throw new InvalidDataException(zipArchiveEntry.Name);
                            }
                            string currentDir = System.IO.Path.GetDirectoryName(entryPath);
                            string currentFile = System.IO.Path.GetFileName(entryPath);

                            if (currentDir.Length > 0)
                            {
                                Directory.CreateDirectory(currentDir);
                            }

                            // Directory entries end in a separator and give an empty file name, so
                            // only their folder is created.
                            if (currentFile != string.Empty)
                            {
                                using (FileStream streamWriter = File.Create(entryPath))
                                {
                                    int size = 2048;
                                    byte[] data = new byte[2048];
                                    // ZipInputStream.Read returns the current entry's decompressed
                                    // bytes and returns 0 at the end of the entry, so each file is
                                    // copied in chunks of up to 2048 bytes until then.
                                    while (true)
                                    {
                                        size = archive.Read(data, 0, data.Length);
                                        if (size > 0)
                                        {
                                            streamWriter.Write(data, 0, size);
                                        }
                                        else
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception UnpackUpdateException)
            {
                IsMessageShow = true;
                Counter.ReportError(Resources.CounterSendError, UnpackUpdateException);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Shuts down the WPF application. It is used by the exit command and when the install
        /// finishes or is skipped.
        /// </summary>
        void UpdaterExit()
        {
            App.Current.Shutdown();
        }

        void loadUpdate_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // ProgressPercentage runs from 0 to 100.
            LoadFileProgress = e.ProgressPercentage;
        }

        /// <summary>
        /// WebClient raises this event through the synchronization context captured by
        /// DownloadFileAsync. Because the call chain starts in the window's Loaded handler,
        /// InstalUpdate runs on the UI thread. A failed or cancelled download shows the error and
        /// installs nothing.
        /// </summary>
        void loadUpdate_DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            if (e.Error != null || e.Cancelled)
            {
                IsMessageShow = true;
                return;
            }
            InstalUpdate();
        }
    }
}
