using ColaLib;
using DevExpress.DashboardWin;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using System;
using System.Windows.Forms;

namespace DashboardCola {
    partial class MainForm {
        private System.ComponentModel.IContainer components = null;
        private RibbonControl ribbonControl1;
        private RibbonStatusBar ribbonStatusBar1;
        private BarButtonItem fileNewButton1, fileOpenButton1, fileSaveButton1, fileSaveAsButton1, btnTeamwork, btnUsername;
        private BarStaticItem siStatus, siInfo;
        private DashboardDesigner dashboardDesigner1;
        private Timer timerAutoLoad, timerAutoSave;
        private LoginForm login;
        private string file_name;
        private bool cola_enabled;
        private DateTime own_mod, other_mod;

        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            fileNewButton1 = new BarButtonItem { Name = "fileNewButton1", Caption = "New Data Source" };
            fileOpenButton1 = new BarButtonItem { Name = "fileOpenButton1", Caption = "Open" };
            fileSaveButton1 = new BarButtonItem { Name = "fileSaveButton1", Caption = "Save" };
            fileSaveAsButton1 = new BarButtonItem { Name = "fileSaveAsButton1", Caption = "Save As" };
            btnTeamwork = new BarButtonItem { Name = "btnTeamwork", Caption = "Teamwork" };
            btnUsername = new BarButtonItem { Name = "btnUsername", Caption = "Sign in" };
            fileNewButton1.ItemClick += fileNewButton1_ItemClick;
            fileOpenButton1.ItemClick += fileOpenButton1_ItemClick;
            fileSaveButton1.ItemClick += fileSaveButton1_ItemClick;
            fileSaveAsButton1.ItemClick += fileSaveAsButton1_ItemClick;
            btnTeamwork.ItemClick += btnTeamwork_ItemClick;
            btnUsername.ItemClick += btnUsername_ItemClick;
            ribbonControl1 = new RibbonControl();
            ribbonControl1.Items.AddRange(new ToolStripItem[] { fileNewButton1, fileOpenButton1, fileSaveButton1, fileSaveAsButton1, btnTeamwork, btnUsername });
            siStatus = new BarStaticItem { Name = "siStatus" };
            siInfo = new BarStaticItem { Name = "siInfo" };
            ribbonStatusBar1 = new RibbonStatusBar();
            ribbonStatusBar1.Items.AddRange(new ToolStripItem[] { siStatus, siInfo });
            dashboardDesigner1 = new DashboardDesigner { Name = "dashboardDesigner1", Dock = DockStyle.Fill };
            dashboardDesigner1.DashboardItemControlUpdated += dashboardDesigner1_DashboardItemControlUpdated;
            timerAutoLoad = new Timer(components) { Interval = 1000 };
            timerAutoLoad.Tick += timerAutoLoad_Tick;
            timerAutoSave = new Timer(components) { Interval = 2000 };
            timerAutoSave.Tick += timerAutoSave_Tick;
            Controls.Add(dashboardDesigner1);
            Controls.Add(ribbonStatusBar1);
            Controls.Add(ribbonControl1);
            ClientSize = new System.Drawing.Size(800, 500);
            Text = "DashboardCola";
        }
    }
}
