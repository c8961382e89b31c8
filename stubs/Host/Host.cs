// Stand-in for the CAD host's objects that the add-in uses: the application with its
// AfterDocumentSave event, the add-in instance, a document and its properties. Plain managed
// objects, not COM.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace Host
{
    /// <summary>
    /// StatusBar also prints each value to the console; in Solid Edge the text appears in the
    /// application's status bar.
    /// </summary>
    public class Application : SolidEdgeFramework.Application, SolidEdgeFramework.DISEApplicationEvents_Event
    {
        private string statusBar = string.Empty;

        public bool DisplayAlerts { get; set; } = true;

        public string StatusBar
        {
            get { return statusBar; }
            set { statusBar = value; Console.WriteLine(value); }
        }

        // The application is its own events object.
        public object ApplicationEvents
        {
            get { return this; }
        }

        public event SolidEdgeFramework.DISEApplicationEvents_AfterDocumentSaveEventHandler AfterDocumentSave;

        /// <summary>
        /// Saves the document: raises AfterDocumentSave for it.
        /// </summary>
        public void Save(Document document)
        {
            var handler = AfterDocumentSave;
            if (handler != null)
                Program.Call(() => handler(document));
        }
    }

    public class AddInInstance : SolidEdgeFramework.AddIn, SolidEdgeFramework.ISEAddInEx, SolidEdgeFramework.DISEAddInEvents_Event
    {
        // The instance is its own events object.
        public object AddInEvents
        {
            get { return this; }
        }

        public string Description { get; set; }

        public int GuiVersion { get; set; }

        public bool Visible { get; set; }
    }

    public class Document : SolidEdgeFramework.SolidEdgeDocument
    {
        private readonly string fullName;
        private readonly PropertySets propertySets;

        /// <param name="properties">Each given as Category\Name=Value.</param>
        public Document(string fileName, IEnumerable<string> properties)
        {
            fullName = Path.GetFullPath(fileName);
            propertySets = new PropertySets(properties);
        }

        public string FullName
        {
            get { return fullName; }
        }

        public object Properties
        {
            get { return propertySets; }
        }

        /// <summary>
        /// Does nothing here, whereas Solid Edge's Document.Activate makes the document the active
        /// window.
        /// </summary>
        public void Activate()
        {
        }

        /// <summary>
        /// Writes the drawing's bytes to NewName as a new file; the other arguments are not read.
        /// </summary>
        public void SaveAs(string NewName, object IsATemplate, object FileFormat, object ReadOnlyEnforced, object ReadOnlyRecommended, object newstatus, object CreateBackup, object UpdateLinkInContainer, object UpdateAllLinksInContainer)
        {
            File.WriteAllBytes(NewName, File.ReadAllBytes(fullName));
        }
    }

    public class PropertySets : SolidEdgeFramework.PropertySets
    {
        private readonly List<Properties> sets = new List<Properties>();

        public PropertySets(IEnumerable<string> properties)
        {
            foreach (string property in properties)
            {
                string[] nameAndValue = property.Split(new[] { '=' }, 2);
                string[] categoryAndName = nameAndValue[0].Split(new[] { '\\' }, 2);
                Properties set = (Properties)Item(categoryAndName[0]);
                if (set == null)
                {
                    set = new Properties(categoryAndName[0]);
                    sets.Add(set);
                }
                set.Add(new Property(categoryAndName[1], nameAndValue[1]));
            }
        }

        public IEnumerator GetEnumerator()
        {
            return sets.GetEnumerator();
        }

        public SolidEdgeFramework.Properties Item(object vIndex)
        {
            return sets.Find(set => set.Name == (string)vIndex);
        }
    }

    public class Properties : SolidEdgeFramework.Properties
    {
        private readonly List<Property> properties = new List<Property>();

        public Properties(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public void Add(Property property)
        {
            properties.Add(property);
        }

        public IEnumerator GetEnumerator()
        {
            return properties.GetEnumerator();
        }

        public SolidEdgeFramework.Property Item(object vIndex)
        {
            return properties.Find(property => property.Name == (string)vIndex);
        }
    }

    public class Property : SolidEdgeFramework.Property
    {
        public Property(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }

        public object Value { get; private set; }
    }
}
