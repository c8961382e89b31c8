/*
 * Exports each saved Solid Edge draft (.dft) to further file formats, driven by keys in the add-in
 * assembly's own .config file. OnConnection must run first: it stores the application and add-in
 * objects and subscribes to AfterDocumentSave. On each save, that handler checks the extension and
 * the ActiveDirs folder filter, then calls ExportFile once per entry in ExportFormats. ExportFile
 * builds the target name from a document property or the draft's own name, resolves the target
 * folder, and writes the file through SaveAs. OnDisconnection unsubscribes and releases every COM
 * reference, and the static register functions write the registry keys that make Solid Edge load
 * the add-in.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace AutoPdfSeAddIn
{

    #region AddIn

    [
    ProgId("AutoPdfSeAddIn.AddIn"),
    Guid("2B4FC491-6BFD-47F7-9DD3-758D69CEDF49"),
    ComVisible(true)
    ]

    public partial class AddIn : SolidEdgeFramework.ISolidEdgeAddIn, IDisposable
    {
        /// <summary>
        /// COM references obtained in OnConnection and released and set to null in OnDisconnection,
        /// so all of them are null before connection and after disconnection.
        /// </summary>
        private SolidEdgeFramework.ISEAddInEx seAddIn = null;
        private SolidEdgeFramework.Application seApp = null;
        private SolidEdgeFramework.DISEApplicationEvents_Event seAppEvents = null;
        private SolidEdgeFramework.DISEAddInEvents_Event seAddInEvents = null;
        private bool disposed = false;
        private IntPtr resHandle = IntPtr.Zero;

        public AddIn()
        {
        }

        /// <summary>
        /// Runs only when Dispose was not called, because Dispose suppresses finalization.
        /// </summary>
        ~AddIn()
        {
            Dispose(false);
        }

        #region ISolidEdgeAddIn Members

        public void OnConnection(object Application, SolidEdgeFramework.SeConnectMode ConnectMode, SolidEdgeFramework.AddIn AddInInstance)
        {
            // Hold on the Application instance.
            seApp = Application as SolidEdgeFramework.Application;
            // The add-in instance is cast to the extended interface, which adds AddInEvents to the
            // Description, GuiVersion and Visible setters used next.
            seAddIn = AddInInstance as SolidEdgeFramework.ISEAddInEx;

            // Setup AddIn.
            seAddIn.GuiVersion = 1;
            seAddIn.Visible = true;
            seAddIn.Description = "AutoPdf";

            // Hook up events.
            seAppEvents = seApp.ApplicationEvents as SolidEdgeFramework.DISEApplicationEvents_Event;
            AddOrRemoveAppEventHandlers(true);

            // Hook up events.
            seAddInEvents = seAddIn.AddInEvents as SolidEdgeFramework.DISEAddInEvents_Event;
            AddOrRemoveAddInEventHandlers(true);

            // Setup resource file calls
            resHandle = Marshal.GetHINSTANCE(this.GetType().Module);
        }

        public void OnConnectToEnvironment(string EnvCatID, object pEnvironmentDispatch, bool bFirstTime)
        {
        }

        /// <summary>
        /// Handlers are removed before each event source is released, because -= needs the live COM
        /// object. Each field is set to null after release, so a second call skips every block.
        /// </summary>
        public void OnDisconnection(SolidEdgeFramework.SeDisconnectMode DisconnectMode)
        {
            if (seAppEvents != null)
            {
                AddOrRemoveAppEventHandlers(false);

                Marshal.ReleaseComObject(seAppEvents);
                seAppEvents = null;
            }

            if (seAddInEvents != null)
            {
                AddOrRemoveAddInEventHandlers(false);

                Marshal.ReleaseComObject(seAddInEvents);
                seAddInEvents = null;
            }

            if (seAddIn != null)
            {
                Marshal.ReleaseComObject(seAddIn);
                seAddIn = null;
            }

            if (seApp != null)
            {
                Marshal.ReleaseComObject(seApp);
                seApp = null;
            }
        }

        #endregion ISolidEdgeAddIn Members

        #region Application Event Handlers

        void AddOrRemoveAppEventHandlers(bool add)
        {
            if (add)
                seAppEvents.AfterDocumentSave += seAppEvents_AfterDocumentSave;
            else
                seAppEvents.AfterDocumentSave -= seAppEvents_AfterDocumentSave;
        }

        private void seAppEvents_BeforeCommandRun(int theCommandID)
        {
        }

        private void seAppEvents_BeforeDocumentClose(object theDocument)
        {
        }

        private void seAppEvents_BeforeDocumentPrint(object theDocument, int hDC, ref double ModelToDC, ref int Rect)
        {
        }

        private void seAppEvents_BeforeDocumentSave(object theDocument)
        {
        }

        private void seAppEvents_BeforeEnvironmentDeactivate(object theEnvironment)
        {
        }

        private void seAppEvents_BeforeQuit()
        {
        }

        private void seAppEvents_BeforeWindowDeactivate(object theWindow)
        {
        }

        private void seAppEvents_AfterActiveDocumentChange(object theDocument)
        {
        }

        private void seAppEvents_AfterCommandRun(int theCommandID)
        {
        }

        private void seAppEvents_AfterDocumentOpen(object theDocument)
        {
        }

        private void seAppEvents_AfterDocumentPrint(object theDocument, int hDC, ref double ModelToDC, ref int Rect)
        {
        }

        /// <summary>
        /// Only the first format is ever confirmed, because the shared overwrite flag carries
        /// across the loop. With ExportFormats "pdf,dxf": if no .pdf exists, ExportFile sets
        /// overwrite to true and the loop goes on to dxf without asking again. If the .pdf exists
        /// and is not older than the draft, overwrite stays false and the loop stops, so dxf is
        /// skipped. If the user answers No, the loop also stops.
        /// </summary>
        private void seAppEvents_AfterDocumentSave(object theDocument)
        {
            SolidEdgeFramework.SolidEdgeDocument seDoc = theDocument as SolidEdgeFramework.SolidEdgeDocument;

            try
            {
                if (seDoc != null)
                {
                    // ToLower makes the extension check case-insensitive, so "A.DFT" is handled.
                    // IsToBeHandled is reached only for drafts.
                    if (seDoc.FullName.ToLower().EndsWith(".dft") && IsToBeHandled(seDoc))
                    {
                        bool overwrite = false;
                        foreach (string exportFormat in GetAppSetting("ExportFormats").Split(','))
                        {
                            ExportFile(seDoc, exportFormat.Trim().ToLower(), ref overwrite);
                            if (!overwrite)
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure from the settings, property lookup, folder check or SaveAs ends up
                // here and beeps. A message box is shown only if the application currently allows
                // alerts.
                System.Console.Beep();
                if (seApp.DisplayAlerts)
                    MessageBox.Show(ex.Message, this.GetType().Namespace + " - Error");
            }
            finally
            {
                // Releases the COM wrapper received with the event on every path, including after
                // an exception.
                if (seDoc != null)
                    Marshal.ReleaseComObject(seDoc);
            }
        }

        private void seAppEvents_AfterEnvironmentActivate(object theEnvironment)
        {
        }

        private void seAppEvents_AfterNewDocumentOpen(object theDocument)
        {
        }

        private void seAppEvents_AfterNewWindow(object theWindow)
        {
        }

        private void seAppEvents_AfterWindowActivate(object theWindow)
        {
        }

        #endregion Application Event Handlers

        #region AddIn Event Handlers

        void AddOrRemoveAddInEventHandlers(bool add)
        {
        }

        private void seAddInEvents_OnCommand(int CommandID)
        {
        }

        private void seAddInEvents_OnCommandHelp(int hFrameWnd, int HelpCommandID, int CommandID)
        {
        }

        private void seAddInEvents_OnCommandUpdateUI(int CommandID, ref int CommandFlags, out string MenuItemText, ref int BitmapID)
        {
            MenuItemText = string.Empty;
        }

        #endregion AddIn Event Handlers

        #region Private

        /// <summary>
        /// Called during COM registration of the assembly. The class's CLSID key gets
        /// AutoConnect=1, the assembly title and description when those attributes exist, the
        /// add-in category, and the Draft environment category. Any registry error is swallowed,
        /// which can leave the registration partly written.
        /// </summary>
        [ComRegisterFunction()]
        private static void RegisterServer(Type t)
        {
            Microsoft.Win32.RegistryKey regkey = null;

            try
            {
                // Create AutoConnect key
                regkey = Microsoft.Win32.Registry.ClassesRoot.CreateSubKey(@"CLSID\{" + t.GUID.ToString() + @"}");
                if (regkey != null)
                {
                    regkey.SetValue("AutoConnect", 1);

                    // Set the Description, only attribute supported.
                    if (t.Assembly.IsDefined(typeof(AssemblyTitleAttribute), true))
                    {
                        AssemblyTitleAttribute ati =
                            (AssemblyTitleAttribute)Attribute.GetCustomAttribute(t.Assembly, typeof(AssemblyTitleAttribute));
                        regkey.SetValue("409", ati.Title);
                    }

                    if (t.Assembly.IsDefined(typeof(AssemblyDescriptionAttribute), true))
                    {
                        // Set the summary info.  Optional.
                        AssemblyDescriptionAttribute adi =
                            (AssemblyDescriptionAttribute)Attribute.GetCustomAttribute(t.Assembly, typeof(AssemblyDescriptionAttribute));
                        using (Microsoft.Win32.RegistryKey summaryKey = regkey.CreateSubKey("Summary"))
                            summaryKey.SetValue("409", adi.Description);
                    }

                    // Implemented Categories subkey is required.
                    regkey.CreateSubKey("Implemented Categories\\" + CATID.SolidEdgeAddIn).Close();

                    // Register for available environments.
                    regkey.CreateSubKey("Environment Categories\\" + CATID.SEDraft).Close();
                }
            }
            catch
            {
            }
            finally
            {
                if (regkey != null)
                    regkey.Close();
            }
        }

        /// <summary>
        /// Removes the whole CLSID subtree written by RegisterServer. Errors, such as a missing
        /// key, are ignored.
        /// </summary>
        [ComUnregisterFunction()]
        private static void UnregisterServer(Type t)
        {
            try
            {
                Microsoft.Win32.Registry.ClassesRoot.DeleteSubKeyTree(@"CLSID\{" + t.GUID.ToString() + @"}");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sets overwrite to true whenever it writes a file and to false when the user declines. It
        /// leaves overwrite unchanged when an up-to-date export already exists. Throws when the
        /// configured property or folder cannot be found.
        /// </summary>
        private void ExportFile(SolidEdgeFramework.SolidEdgeDocument seDoc, string exportFormat, ref bool overwrite)
        {
            string exportFileName = GetAppSetting("ExportFileName");
            string exportDir = GetAppSetting("ExportDir");
            string exportFilePath;

            if (string.IsNullOrEmpty(exportFileName))
            {
                exportFileName = Path.GetFileNameWithoutExtension(seDoc.FullName);
            }
            else
            {
                // means: it's a property, given as category\name
                string[] parts = exportFileName.Trim().Split('\\');
                string propertyCategoryName = parts[0];
                string propertyName = parts.Length > 1 ? parts[1] : string.Empty;

                // The && short-circuit means PropertyExists, which indexes the category directly,
                // runs only after the category is known to exist. Both name checks are
                // case-sensitive.
                if (CategoryExists(seDoc, propertyCategoryName) && PropertyExists(seDoc, propertyCategoryName, propertyName))
                {
                    exportFileName = GetProperty(seDoc, propertyCategoryName, propertyName);
                }
                else
                {
                    // Before throwing, every valid category\property pair of this document is
                    // written to a fixed file in the temp folder, so the setting can be corrected
                    // from that list.
                    string pathName = Path.Combine(Path.GetTempPath(), "ValidCategoryAndPropertyNames.txt");
                    LogPropertyNames(pathName, seDoc);
                    throw new Exception("Fehler beim Zugriff auf: " + propertyCategoryName + "\\" + propertyName + "\n\nGültige Werte siehe Datei:\n\n" + pathName);
                }
            }

            if (string.IsNullOrEmpty(exportDir))
            {
                exportFilePath = Path.Combine(Path.GetDirectoryName(seDoc.FullName), exportFileName + "." + exportFormat);
            }
            else
            {
                // A relative ExportDir is taken relative to the draft's folder, and Uri.LocalPath
                // resolves the ".." parts. For a draft in C:\Proj\Dwg, the value "..\Pdf" becomes
                // C:\Proj\Pdf.
                if (exportDir.StartsWith("..\\") || !(Path.IsPathRooted(exportDir)))
                {
                    exportDir = new Uri(Path.Combine(Path.GetDirectoryName(seDoc.FullName), exportDir)).LocalPath;
                }

                // The target folder is not created. A missing folder aborts the export with an
                // exception.
                if (Directory.Exists(exportDir))
                {
                    exportFilePath = Path.Combine(exportDir, exportFileName + "." + exportFormat);
                }
                else
                    throw new DirectoryNotFoundException("Verzeichnis nicht gefunden:\n\n" + exportDir);
            }

            if (File.Exists(exportFilePath))
            {
                FileInfo seDocFileInfo = new FileInfo(seDoc.FullName);
                FileInfo exportFileFileInfo = new FileInfo(exportFilePath);
                // A file is re-exported only when the draft was written strictly later than the
                // existing export. If the times are equal or the export is newer, nothing is
                // written.
                if (seDocFileInfo.LastWriteTimeUtc.Ticks > exportFileFileInfo.LastWriteTimeUtc.Ticks)
                {
                    // ask user for confirmation
                    if (!overwrite && GetAppSetting("ConfirmOverwrite").Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        var msg = "Neutralformatdatei " + exportFilePath + " existiert bereits\nÜberschreiben?";
                        var caption = "Warnung";
                        var buttons = MessageBoxButtons.YesNo;
                        var icon = MessageBoxIcon.Question;
                        var defaultButton = MessageBoxDefaultButton.Button1;

                        if (MessageBox.Show(msg, caption, buttons, icon, defaultButton) == DialogResult.No)
                        {
                            overwrite = false;
                            return;
                        }
                    }

                    overwrite = true;

                    // delete existing export file
                    File.Delete(exportFilePath);

                    // export file
                    seApp.StatusBar = "Erzeuge " + exportFilePath;
                    // The document is activated before SaveAs, and the status bar shows the path
                    // being written.
                    seDoc.Activate();
                    seDoc.SaveAs(exportFilePath);
                }
            }
            else
            {
                overwrite = true;

                seApp.StatusBar = "Erzeuge " + exportFilePath;
                seDoc.Activate();
                seDoc.SaveAs(exportFilePath);
            }
        }


        /// <summary>
        /// Reopens the config file of this assembly (the add-in DLL, not the host executable) on
        /// every call, so edits take effect at the next save. A missing key or unreadable file
        /// yields an empty string. Values are trimmed.
        /// </summary>
        private string GetAppSetting(string key)
        {
            string retval = string.Empty;
            try
            {
                Configuration configFile = ConfigurationManager.OpenExeConfiguration(Assembly.GetExecutingAssembly().Location);
                retval = configFile.AppSettings.Settings[key].Value.Trim();
            }
            catch (Exception)
            {
            }
            return retval;
        }

        /// <summary>
        /// Returns true for every document when ActiveDirs is empty. Otherwise it compares the
        /// lower-cased document folder with each comma-separated entry as a string prefix:
        /// "C:\Proj" matches "c:\proj\dwg". An empty entry matches every folder.
        /// </summary>
        private bool IsToBeHandled(SolidEdgeFramework.SolidEdgeDocument seDoc)
        {
            bool retVal = false;

            if (string.IsNullOrEmpty(GetAppSetting("ActiveDirs")))
            {
                retVal = true;
            }
            else
            {
                string seDocDir = Path.GetDirectoryName(seDoc.FullName).ToLower();
                string[] activeDirs = GetAppSetting("ActiveDirs").Split(',');
                foreach (string activeDir in activeDirs)
                {
                    if (seDocDir.StartsWith(activeDir.Trim().ToLower()))
                    {
                        retVal = true;
                        break;
                    }
                }
            }

            return retVal;
        }

        #region Categories and Properties

        private Boolean CategoryExists(SolidEdgeFramework.SolidEdgeDocument seDoc, String categoryName)
        {
            Boolean retVal = false;
            foreach (SolidEdgeFramework.Properties properties in (SolidEdgeFramework.PropertySets)seDoc.Properties)
            {
                if (properties.Name == categoryName)
                {
                    retVal = true;
                    break;
                }
            }
            return retVal;
        }

        private Boolean PropertyExists(SolidEdgeFramework.SolidEdgeDocument seDoc, string categoryName, string propertyName)
        {
            Boolean retVal = false;
            foreach (SolidEdgeFramework.Property property in ((SolidEdgeFramework.PropertySets)seDoc.Properties).Item(categoryName))
            {
                if (property.Name == propertyName)
                {
                    retVal = true;
                    break;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Convert.ToString turns a null property value into an empty string, and other values into
        /// their string form.
        /// </summary>
        private string GetProperty(SolidEdgeFramework.SolidEdgeDocument seDoc, string categoryName, string propertyName)
        {
            SolidEdgeFramework.Property property = ((SolidEdgeFramework.PropertySets)seDoc.Properties).Item(categoryName).Item(propertyName);
            string retVal = System.Convert.ToString(property.Value);
            property = null;
            return retVal;
        }

        /// <summary>
        /// Lists every property as "category\name". A property whose name cannot be read is
        /// skipped.
        /// </summary>
        private List<string> GetPropertyNames(SolidEdgeFramework.SolidEdgeDocument seDoc)
        {
            List<string> retLst = new List<string>();
            foreach (SolidEdgeFramework.Properties properties in (SolidEdgeFramework.PropertySets)seDoc.Properties)
            {
                foreach (SolidEdgeFramework.Property property in properties)
                {
                    try
                    {
                        retLst.Add(properties.Name + "\\" + property.Name);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return retLst;
        }

        private void LogPropertyNames(string pathName, SolidEdgeFramework.SolidEdgeDocument seDoc)
        {
            // The file is overwritten, not appended, so it lists only the current document's
            // properties.
            using (StreamWriter pathNamesLog = new StreamWriter(pathName, false))
            {
                List<string> pathNames = GetPropertyNames(seDoc);
                foreach (string categoryAndPropertyName in pathNames)
                {
                    pathNamesLog.WriteLine(categoryAndPropertyName);
                }
                pathNamesLog.Flush();
                pathNamesLog.Close();
            }
        }

        #endregion Categories and Properties

        #endregion Private

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposed flag makes the handle close at most once, whether Dispose or the finalizer
        /// comes first.
        /// </summary>
        private void Dispose(Boolean disposing)
        {
            if (!disposed)
            {
                if (resHandle != IntPtr.Zero)
                    Win32API.CloseHandle(resHandle);

                disposed = true;
            }
        }

        #endregion IDisposable Members
    }

    #endregion AddIn

    #region Windows API

    class Win32API
    {
        // Declares managed prototypes for necessary Windows functions.
        [System.Runtime.InteropServices.DllImport("user32.dll",
            CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        static extern int LoadString(
                                      IntPtr hInstance,
                                      uint uID,
                                      System.Text.StringBuilder lpBuffer,
                                      Int32 nBufferMax);

        [System.Runtime.InteropServices.DllImport("Kernel32")]
        public extern static System.Boolean CloseHandle(IntPtr handle);

        /// <summary>
        /// Reads the string resource with the given ID from the module into a buffer with capacity
        /// 255. The result is whatever LoadString placed in the buffer.
        /// </summary>
        public static string GetStringResource(IntPtr hModuleInstance, uint uiStringID)
        {
            // Size of string to allocate
            const Int32 SIZE = 255;
            System.Text.StringBuilder szBuffer = new System.Text.StringBuilder(SIZE);

            LoadString(hModuleInstance, uiStringID, szBuffer, szBuffer.Capacity + 1);

            return szBuffer.ToString();
        }

    }

    #endregion Windows API
}
