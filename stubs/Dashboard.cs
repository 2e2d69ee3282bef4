// Stand-in for the DevExpress dashboard designer: a dashboard is its XML layout (a title and data sources), shown as text.
using DevExpress.DashboardCommon;
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace DevExpress.DashboardCommon {
    public class Dashboard {
        internal XElement Layout = new XElement("Dashboard", new XElement("Title", new XAttribute("Text", "Dashboard")), new XElement("DataSources"));
        internal Action<bool> FileUsed;

        public void LoadFromXml(string path) {
            Layout = XElement.Load(path);
            FileUsed?.Invoke(true);
        }
        public void SaveToXml(string path) {
            Layout.Save(path);
            FileUsed?.Invoke(false);
        }
    }
}

namespace DevExpress.DashboardWin {
    public class DashboardItemControlEventArgs:EventArgs { }

    public class DashboardDesigner:UserControl {
        private readonly Label view = new Label { Name = "view", Dock = DockStyle.Fill };
        public Dashboard Dashboard { get; } = new Dashboard();
        public bool IsDashboardModified { get; private set; }
        public event EventHandler<DashboardItemControlEventArgs> DashboardItemControlUpdated;

        public DashboardDesigner() {
            Controls.Add(view);
            Dashboard.FileUsed = loaded => {
                IsDashboardModified = false;
                if(loaded) {
                    Draw();
                }
            };
            Draw();
        }
        internal void Edit() {
            IsDashboardModified = true;
            Draw();
        }
        private void Draw() {
            // Shows the layout as a label listing the title and then each data source name, unlike
            // DevExpress, whose designer draws the dashboard's items.
            view.Text = string.Join(Environment.NewLine, new[] { (string)Dashboard.Layout.Element("Title")?.Attribute("Text") }
                .Concat(Dashboard.Layout.Descendants("DataSource").Select(source => (string)source.Attribute("Name"))));
            DashboardItemControlUpdated?.Invoke(this, new DashboardItemControlEventArgs());
        }
    }
}

namespace DevExpress.DashboardWin.Commands {
    public class NewDataSourceCommand {
        private readonly DashboardDesigner designer;
        public NewDataSourceCommand(DashboardDesigner designer) { this.designer = designer; }

        public void Execute() {
            var sources = designer.Dashboard.Layout.Element("DataSources");
            // Appends a data source named by count, with no wizard, unlike DevExpress, where the
            // command opens the Data Source Wizard.
            sources.Add(new XElement("DataSource", new XAttribute("Name", $"Data Source {sources.Elements().Count()+1}")));
            designer.Edit();
        }
    }
}
