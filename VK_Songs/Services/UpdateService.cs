/*
 * Downloads an XML manifest from the URL in settings and compares its version with the running
 * assembly's. If the manifest's version is newer, the user is asked to update, and on consent the
 * download page opens through the shell.
 */
using System;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Xml.Linq;
using VK_Songs.Properties;

namespace VK_Songs.Services
{
    public class UpdateService
    {
        /// <summary>
        /// The empty catch swallows every failure, such as network errors, a non-success status,
        /// malformed XML or a bad version string, so the check then ends without any message.
        /// </summary>
        public async Task CheckUpdate()
        {
            Version version = null;
            string updatePageUrl = null;
            var checkUrl = new Uri(Settings.Default.UpdatesCheckUrl);
            try
            {
                using (var httpClient = new HttpClient())
                {
                    var response = await httpClient.GetAsync(checkUrl);
                    response.EnsureSuccessStatusCode();
                    var contents = await response.Content.ReadAsStringAsync();
                    var doc = XDocument.Parse(contents);
                    // Only direct children of the root are read, unknown names are ignored, and a
                    // repeated element overwrites the earlier value. A new_check_url changes the
                    // setting for later checks, not this one.
                    foreach (var element in doc.Root.Elements())
                    {
                        switch (element.Name.ToString())
                        {
                            case "version":
                                version = new Version(element.Value);
                                break;

                            case "download_page_url":
                                updatePageUrl = element.Value;
                                break;

                            case "new_check_url":
                                if (Settings.Default.UpdatesCheckUrl != element.Value)
                                {
                                    Settings.Default.UpdatesCheckUrl = element.Value;
                                }
                                break;
                        }
                    }

                    // A missing version element leaves version null, which never counts as
                    // greater, so no prompt appears.
                    if (version > Assembly.GetExecutingAssembly().GetName().Version)
                    {
                        var isOk = await ShowDialogService.ShowQuestionDialog(Application.Current.FindResource("UpdatesNewVersion") as string, Application.Current.FindResource("UpdatesNewVersionTitle") as string);
                        Uri updatePageUri;
                        // The page opens only if the user agrees and the URL is absolute and uses
                        // http or https.
                        if (isOk
                            && Uri.TryCreate(updatePageUrl, UriKind.Absolute, out updatePageUri)
                            && (updatePageUri.Scheme == Uri.UriSchemeHttp || updatePageUri.Scheme == Uri.UriSchemeHttps))
                        {
                            System.Diagnostics.Process.Start(updatePageUri.AbsoluteUri);
                        }
                    }
                }
            }
            catch { }
        }
    }
}
