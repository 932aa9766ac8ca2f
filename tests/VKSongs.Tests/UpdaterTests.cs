/*
 * Runs the Updater view model's update flow against a local server. Start seeds the server, points
 * CheckUrl at its update.xml, clears IsMessageShow and calls StartUpdate. The tests then treat
 * IsMessageShow as the sign that the flow has finished. The cases are a checksum mismatch, a
 * missing download, a damaged archive and an empty download. For each, they check the message, the
 * action text and which files end up in the startup folder and the current directory.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using Updater.Properties;
using Updater.ViewModel;
using Xunit;

namespace VKSongs.Tests
{
    public class UpdaterTests
    {
        static StandInServer.Server Start(string updates)
        {
            var server = StandIn.Start(updates);
            Settings.Default.CheckUrl = server.BaseUrl + "updates/update.xml";
            // The flag is cleared before starting, so the waits below react only to this run's
            // message.
            ViewModelLocator.Main.IsMessageShow = false;
            ViewModelLocator.Main.StartUpdate();
            return server;
        }

        [Fact]
        public void ArchiveWithWrongMd5IsNotUnpacked()
        {
            // A one-entry zip is built in memory and served to the updater as base64 inside the
            // archive element.
            var archive = new MemoryStream();
            using (var zip = new ZipOutputStream(archive))
            {
                zip.PutNextEntry(new ZipEntry("updater-test-marker.txt"));
                zip.WriteByte(1);
            }
            byte[] bytes = archive.ToArray();
            // The updater saves its download as updates.zip in the application's startup folder.
            // The old copy is deleted so the check at 243 sees only this run's file.
            string downloaded = System.Windows.Forms.Application.StartupPath + @"\updates.zip";
            File.Delete(downloaded);

            using (Start("<updates md5='00000000000000000000000000000000'><archive name='updates.zip'>" + Convert.ToBase64String(bytes) + "</archive></updates>"))
            {
                StandIn.WaitUntil(() => ViewModelLocator.Main.IsMessageShow);
            }
            Assert.True(ViewModelLocator.Main.IsMessageShow);
            Assert.Equal(bytes, File.ReadAllBytes(downloaded));
            // The archive was saved byte for byte, but its entry was not extracted.
            Assert.False(File.Exists("updater-test-marker.txt"));
        }

        [Fact]
        public void FailedDownloadOrUnpackIsNotInstalled()
        {
            string rootDir = System.Windows.Forms.Application.StartupPath, workDir = Environment.CurrentDirectory;
            string downloaded = rootDir + @"\updates.zip", unpacked = Path.Combine(rootDir, "updater-test-unpacked.txt");
            File.Delete(downloaded);
            // The download link names missing.zip, for which the data holds no archive.
            using (Start("<updates download='{base}updates/missing.zip' md5='' />"))
                StandIn.WaitUntil(() => ViewModelLocator.Main.IsMessageShow);
            Assert.True(ViewModelLocator.Main.IsMessageShow);
            // After the failed download the action text still reads UpdateLoadUpdate.
            Assert.Equal(Resources.UpdateLoadUpdate, ViewModelLocator.Main.IsActionText);

            var archive = new MemoryStream();
            using (var zip = new ZipOutputStream(archive))
            {
                zip.PutNextEntry(new ZipEntry("updater-test-unpacked.txt"));
                zip.WriteByte(1);
                // This entry is stored without compression, so its four 7 bytes appear as written
                // in the archive.
                zip.PutNextEntry(new ZipEntry("updater-test-broken.txt") { CompressionMethod = CompressionMethod.Stored });
                zip.Write(new byte[] { 7, 7, 7, 7 }, 0, 4);
            }
            byte[] bytes = archive.ToArray();
            // The last 7 byte in the archive becomes 8, so the bytes served no longer match the
            // archive as written.
            bytes[Array.LastIndexOf(bytes, (byte)7)] = 8;
            File.Delete(unpacked);
            // The current directory moves to the temp folder, so a file extracted relative to it
            // shows up at 278. The finally block restores it.
            Environment.CurrentDirectory = Path.GetTempPath();
            File.Delete("updater-test-unpacked.txt");
            try
            {
                using (Start("<updates><archive name='updates.zip'>" + Convert.ToBase64String(bytes) + "</archive></updates>"))
                    StandIn.WaitUntil(() => ViewModelLocator.Main.IsMessageShow);
                Assert.True(ViewModelLocator.Main.IsMessageShow);
                Assert.True(File.Exists(downloaded));
                // The first entry was extracted into the startup folder and not into the current
                // directory.
                Assert.True(File.Exists(unpacked));
                Assert.False(File.Exists("updater-test-unpacked.txt"));
            }
            finally
            {
                Environment.CurrentDirectory = workDir;
            }
        }

        [Fact]
        public void EmptyDownloadSaysNoUpdates()
        {
            // There is no wait here: the asserts expect the no-updates message to be set before
            // StartUpdate returns.
            Start("<updates download='' />").Dispose();

            Assert.True(ViewModelLocator.Main.IsMessageShow);
            Assert.Equal(Resources.UpdateNoUpdates, ViewModelLocator.Main.IsMessageText);
        }
    }
}
