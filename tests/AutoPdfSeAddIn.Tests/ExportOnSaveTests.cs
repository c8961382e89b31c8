using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace AutoPdfSeAddIn.Tests
{
    /// <summary>
    /// The add-in joined to the host stand-in as its program joins it, with DisplayAlerts false so
    /// that no box opens. Each test writes the add-in's config that it needs.
    /// </summary>
    public class ExportOnSaveTests : IDisposable
    {
        /// <summary>
        /// A random name under the temp path keeps each test instance apart; Files lists paths
        /// relative to this folder.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly Host.Application application = new Host.Application { DisplayAlerts = false };
        private readonly Host.AddInInstance addInInstance = new Host.AddInInstance();
        private readonly AddIn addIn = new AddIn();

        public ExportOnSaveTests()
        {
            Directory.CreateDirectory(folder);
            Host.Program.Connect(addIn, application, addInInstance);
        }

        public void Dispose()
        {
            Host.Program.Disconnect(addIn);
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Writes a file named after the add-in assembly's path plus ".config", holding five
        /// appSettings keys. ConfirmOverwrite is always False here, so no test depends on an
        /// overwrite prompt.
        /// </summary>
        private static void Configure(string exportFormats = "pdf", string exportFileName = "", string exportDir = "", string activeDirs = "")
        {
            var settings = new[]
            {
                new[] { "ExportFormats", exportFormats }, new[] { "ExportFileName", exportFileName },
                new[] { "ExportDir", exportDir }, new[] { "ConfirmOverwrite", "False" }, new[] { "ActiveDirs", activeDirs },
            };
            new XElement("configuration", new XElement("appSettings",
                settings.Select(s => new XElement("add", new XAttribute("key", s[0]), new XAttribute("value", s[1])))))
                .Save(typeof(AddIn).Assembly.Location + ".config");
        }

        /// <summary>
        /// Creates any subfolder named in name first, so a name like sub\drawing.dft works. The
        /// content "drawing" lets a test tell an export copied by the stub's SaveAs from a file
        /// that existed before.
        /// </summary>
        private string Drawing(string name)
        {
            string path = Path.Combine(folder, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, "drawing");
            return path;
        }

        private void Save(string drawing, params string[] properties)
        {
            application.Save(new Host.Document(drawing, properties));
        }

        /// <summary>
        /// folder.Length + 1 strips the folder and its separator. The result is sorted, so expected
        /// arrays are written in sorted order.
        /// </summary>
        private string[] Files()
        {
            return Directory.GetFiles(folder, "*", SearchOption.AllDirectories).Select(f => f.Substring(folder.Length + 1)).OrderBy(f => f).ToArray();
        }

        [Fact]
        public void ConnectSetsUpTheAddInAndEachSaveExportsEveryFormatUntilDisconnect()
        {
            // Spaces and upper case around the formats are expected to be ignored: " PDF , dxf"
            // yields drawing.pdf and drawing.dxf.
            Configure(exportFormats: " PDF , dxf");
            Assert.Equal("AutoPdf", addInInstance.Description);
            Assert.Equal(1, addInInstance.GuiVersion);
            Assert.True(addInInstance.Visible);

            string drawing = Drawing("drawing.dft");
            Save(drawing);
            Assert.Equal(new[] { "drawing.dft", "drawing.dxf", "drawing.pdf" }, Files());
            // The status bar keeps the last text set, so it names the dxf, the format listed after
            // PDF.
            Assert.Equal("Erzeuge " + Path.Combine(folder, "drawing.dxf"), application.StatusBar);

            File.Delete(Path.Combine(folder, "drawing.pdf"));
            File.Delete(Path.Combine(folder, "drawing.dxf"));
            // After disconnection a save must not export, so only the drawing remains.
            Host.Program.Disconnect(addIn);
            Save(drawing);
            Assert.Equal(new[] { "drawing.dft" }, Files());
        }

        [Fact]
        public void OnlyDraftsInActiveDirsAreExported()
        {
            Configure();
            // With ActiveDirs empty, a .par file is still not exported; only drafts are.
            Save(Drawing("part.par"));
            Assert.Equal(new[] { "part.par" }, Files());

            // A folder whose name only begins with the drawing's folder name must not count as a
            // match.
            Configure(activeDirs: folder + "-other");
            Save(Drawing("drawing.dft"));
            Assert.Equal(new[] { "drawing.dft", "part.par" }, Files());

            // The list is split at commas with spaces trimmed, and folders are compared without
            // regard to case.
            Configure(activeDirs: folder + "-other, " + folder.ToUpperInvariant());
            Save(Drawing("drawing.dft"));
            Assert.Equal(new[] { "drawing.dft", "drawing.pdf", "part.par" }, Files());
        }

        [Fact]
        public void ExportFileNameNamesAPropertyWhoseValueNamesTheExport()
        {
            // ExportFileName names a property as Category\Name, and that property's value becomes
            // the export's base name: Custom\DrawingNo=4711 gives 4711.pdf.
            Configure(exportFileName: @"Custom\DrawingNo");
            string drawing = Drawing("drawing.dft");
            Save(drawing, @"Custom\DrawingNo=4711");
            Assert.Equal(new[] { "4711.pdf", "drawing.dft" }, Files());

            string names = Path.Combine(Path.GetTempPath(), "ValidCategoryAndPropertyNames.txt");
            // When the named property is missing, nothing is exported. Instead, the names file in
            // the temp path lists each Category\Name the drawing has, in order, e.g. Custom\Other
            // then Summary\Title.
            foreach (string[] properties in new[] { new[] { @"Summary\Title=T" }, new[] { @"Custom\Other=1", @"Summary\Title=T" } })
            {
                File.Delete(Path.Combine(folder, "4711.pdf"));
                File.Delete(names);
                Save(drawing, properties);
                Assert.Equal(new[] { "drawing.dft" }, Files());
                Assert.Equal(properties.Select(p => p.Split('=')[0]), File.ReadAllLines(names));
            }
        }

        [Fact]
        public void ExportDirIsTakenFromTheDrawingsFolderAndMustExist()
        {
            string drawing = Drawing(Path.Combine("sub", "drawing.dft"));
            Directory.CreateDirectory(Path.Combine(folder, "out"));

            // A relative ExportDir is resolved from the drawing's folder: sub plus ../out gives
            // the out folder next to sub.
            Configure(exportDir: "../out");
            Save(drawing);
            Assert.Equal(new[] { Path.Combine("out", "drawing.pdf"), Path.Combine("sub", "drawing.dft") }, Files());

            File.Delete(Path.Combine(folder, "out", "drawing.pdf"));
            // When the export folder does not exist, no format is written, neither pdf nor dxf.
            Configure(exportFormats: "pdf,dxf", exportDir: "missing");
            Save(drawing);
            Assert.Equal(new[] { Path.Combine("sub", "drawing.dft") }, Files());
        }

        [Fact]
        public void AnExistingExportIsReplacedOnlyWhenOlderThanTheDrawing()
        {
            Configure(exportFormats: "pdf,dxf");
            string drawing = Drawing("drawing.dft");
            string export = Path.Combine(folder, "drawing.pdf");
            File.WriteAllText(export, "export");

            // Not older: kept, and the formats after it are not written.
            DateTime saved = new DateTime(2026, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            File.SetLastWriteTimeUtc(drawing, saved);
            File.SetLastWriteTimeUtc(export, saved);
            Save(drawing);
            Assert.Equal("export", File.ReadAllText(export));
            Assert.Equal(new[] { "drawing.dft", "drawing.pdf" }, Files());

            // One second older is enough for a replace: the pdf then holds the drawing's bytes,
            // and the dxf after it is written too.
            File.SetLastWriteTimeUtc(export, saved.AddSeconds(-1));
            Save(drawing);
            Assert.Equal("drawing", File.ReadAllText(export));
            Assert.Equal(new[] { "drawing.dft", "drawing.dxf", "drawing.pdf" }, Files());
        }
    }
}
