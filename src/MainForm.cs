/*
 * Hosts a dashboard designer and shares one .dasx file between users by polling it and writing it
 * back. Opening or saving a file goes through LoadFile or SaveFile, which set file_name and
 * own_mod, and then StartCola sets cola_enabled and starts the reload timer. On each tick, that
 * timer reloads the file when its write time differs from own_mod. Designer updates start a save
 * timer, whose tick writes the file once and stops. StopCola clears the flag and stops both
 * timers. A login is checked at start-up unless a debugger is attached, and a failed login ends
 * the process.
 */
using ColaLib;
using DevExpress.DashboardCommon;
using DevExpress.DashboardWin.Commands;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace DashboardCola {
    public partial class MainForm:DevExpress.XtraBars.Ribbon.RibbonForm {
        public MainForm(string[] args) {
            InitializeComponent();

            login = new LoginForm("DashboardCola", "1.1.0");

            // With a debugger attached, no login runs and the username and status captions are
            // left unchanged.
            if(!Debugger.IsAttached) {
                if(login.ExecuteAutoLogin()) {
                    btnUsername.Caption = login.Username;
                    siStatus.Caption = $"Welcome onboard, {login.Username}.";
                } else {
                    Environment.Exit(0);
                }
            }

            // Only the first argument is used, as the path of a dashboard file, and collaboration
            // starts on it at once.
            if(args.Count()!=0) {
                LoadFile(args[0]);
                StartCola();
            }
        }

        private void fileNewButton1_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            new NewDataSourceCommand(dashboardDesigner1).Execute();
        }
        private void fileOpenButton1_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            OpenFileDialog odialog = new OpenFileDialog();
            odialog.Filter = "Dashboard Files|*.dasx";
            if(odialog.ShowDialog()==DialogResult.OK) {
                LoadFile(odialog.FileName);
                StartCola();
            }
        }
        private void fileSaveButton1_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            // An empty file_name means nothing has been loaded or saved yet, so a path is asked
            // for. Cancelling the dialog changes nothing.
            if(string.IsNullOrEmpty(file_name)) {
                SaveFileDialog sdialog = new SaveFileDialog();
                sdialog.Filter = "Dashboard Files|*.dasx";
                if(sdialog.ShowDialog()==DialogResult.OK) {
                    SaveFile(sdialog.FileName);
                    StartCola();
                }
            } else {
                SaveFile(file_name);
                StartCola();
            }
        }
        private void fileSaveAsButton1_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            SaveFileDialog sdialog = new SaveFileDialog();
            sdialog.Filter = "Dashboard Files|*.dasx";
            if(sdialog.ShowDialog()==DialogResult.OK) {
                SaveFile(sdialog.FileName);
                StartCola();
            }
        }
        private void dashboardDesigner1_DashboardItemControlUpdated(object sender, DevExpress.DashboardWin.DashboardItemControlEventArgs e) {
            //Without this, the file would keep saving whenever a chart changes, even on start up.
            if(cola_enabled & File.Exists(file_name) & dashboardDesigner1.IsDashboardModified) {
                // The tick handler stops this timer before saving, so several updates before one
                // tick lead to a single save.
                timerAutoSave.Start();
            }                
        }

        private void btnTeamwork_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            if(cola_enabled) {
                StopCola();
            } else {
                OpenFileDialog odialog = new OpenFileDialog();
                odialog.Filter = "Dashboard Files|*.dasx";
                if(odialog.ShowDialog()==DialogResult.OK) {
                    // This loads without calling LoadFile, so file_name and own_mod are set by
                    // hand on the next lines to match what LoadFile would do.
                    this.dashboardDesigner1.Dashboard.LoadFromXml(odialog.FileName);
                    file_name = odialog.FileName;
                    own_mod = GetModTime(file_name);
                    if(File.Exists(file_name)) {
                        siStatus.Caption = "Dashboard layout manually loaded.";
                        StartCola();
                    }
                }
            }
        }
        private void btnUsername_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            // A failed manual login ends the whole process, even mid-session, without saving the
            // dashboard.
            if(login.ExecuteManualLogin()) {
                btnUsername.Caption = login.Username;
                siStatus.Caption = $"Welcome onboard, {login.Username}.";
            } else {
                Environment.Exit(0);
            }
        }
        private void timerAutoLoad_Tick(object sender, EventArgs e) {
            if(cola_enabled & File.Exists(file_name)) {
                other_mod = GetModTime(file_name);
                // A changed write time means the file was written since this form last loaded or
                // saved it. Because SaveFile and LoadFile refresh own_mod, the form's own saves do
                // not trigger a reload.
                if(!DateTimeEquals(own_mod, other_mod)) {
                    // Replacing the dashboard discards any local edits that the save timer has not
                    // yet written.
                    LoadFile(file_name);
                }
            }
        }
        private void timerAutoSave_Tick(object sender, EventArgs e) {
            if(cola_enabled & File.Exists(file_name)) {
                // Stopping first makes each start of the timer produce at most one save.
                timerAutoSave.Stop();
                SaveFile(file_name);
            }
        }

        /// <summary>
        /// The save timer is not started here. It starts only when the designer reports a modified
        /// item.
        /// </summary>
        private void StartCola() {
            siInfo.Caption = "Collaboration started.";
            btnTeamwork.ItemAppearance.Normal.BackColor = System.Drawing.SystemColors.Highlight;
            cola_enabled = true;
            timerAutoLoad.Start();
        }
        private void StopCola() {
            siInfo.Caption = "Collaboration stopped.";
            btnTeamwork.ItemAppearance.Normal.BackColor = System.Drawing.Color.Empty;
            cola_enabled = false;
            timerAutoLoad.Stop();
            timerAutoSave.Stop();
        }
        /// <summary>
        /// own_mod is read after loading, so the current write time becomes the baseline that
        /// timerAutoLoad_Tick compares against.
        /// </summary>
        private void LoadFile(string file) {
            file_name = file;
            this.dashboardDesigner1.Dashboard.LoadFromXml(file);
            siStatus.Caption = "Dashboard layout loaded.";
            own_mod = GetModTime(file);
        }
        /// <summary>
        /// Refreshing own_mod after the write keeps this form's own save from being seen as another
        /// user's change. file_name is already replaced if SaveToXml throws.
        /// </summary>
        private void SaveFile(string file) {
            file_name = file;
            this.dashboardDesigner1.Dashboard.SaveToXml(file);
            siStatus.Caption = "Dashboard layout saved.";
            own_mod = GetModTime(file);
        }
        private DateTime GetModTime(string file) {
            return new FileInfo(file).LastWriteTime;
        }
        /// <summary>
        /// The comparison stops at whole seconds. For example, 10:15:30.200 and 10:15:30.900 count
        /// as equal, so another write within the same second as own_mod is not detected.
        /// </summary>
        private bool DateTimeEquals(DateTime date1, DateTime date2) => date1.Year==date2.Year&&
            date1.Month==date2.Month&&date1.Day==date2.Day&&date1.Hour==date2.Hour&&date1.Minute==date2.Minute
            &&date1.Second==date2.Second;

        protected override void Dispose(bool disposing) {
            if(disposing&&(components!=null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
