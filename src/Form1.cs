/*
 * Lists Volume Shadow Copy snapshots and links them to System Restore points through WMI, then
 * lets the user mount, delete, create or roll back to them. On load the OS caption sets serverOS,
 * which picks a shadow-copy-only layout or a restore-point layout with different columns and
 * buttons. serverOS also decides later whether the snapshot device path is read from column 3 or
 * from the row's Tag. Mount creates a directory symbolic link under the system drive, and Unmount
 * must run on the same selected row to remove it. Size labels are refreshed from
 * Win32_ShadowStorage after each list, create or delete.
 */
using System;
using System.Management;
using System.Collections;
using Alphaleonis.Win32.Vss;
using System.Runtime.CompilerServices;
using System.Runtime;
using Microsoft.Win32;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace Shadow_Copy_Explorer
{
    [Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Orders ListView rows by the text of one column. Both list handlers use it on column 0,
        /// the creation time, in descending order. If both cells are numeric they are compared by
        /// value; otherwise, if both parse as dates, they are compared as DateTimes; otherwise they
        /// are compared as strings. Descending uses the same tests with the two operands swapped.
        /// </summary>
        public class ListViewComparer : IComparer
        {
            /// <summary>
            /// Index into SubItems, where index 0 is the item's own text, so 0 sorts by the first
            /// column.
            /// </summary>
            private int m_ColumnNumber;
            private System.Windows.Forms.SortOrder m_SortOrder;

            public ListViewComparer(int column_number, System.Windows.Forms.SortOrder sort_order)
            {
                m_ColumnNumber = column_number;
                m_SortOrder = sort_order;
            }

            public int Compare(object x, object y)
            {
                System.Windows.Forms.ListViewItem item_x = (System.Windows.Forms.ListViewItem)x;
                System.Windows.Forms.ListViewItem item_y = (System.Windows.Forms.ListViewItem)y;
                string string_x;
                // A row with fewer subitems than the column index counts as an empty cell, so
                // sorting on a column that some rows lack does not throw.
                if (item_x.SubItems.Count > m_ColumnNumber)
                    string_x = item_x.SubItems[m_ColumnNumber].Text;
                else
                    string_x = "";
                string string_y;
                if (item_y.SubItems.Count > m_ColumnNumber)
                    string_y = item_y.SubItems[m_ColumnNumber].Text;
                else
                    string_y = "";
                if (m_SortOrder == System.Windows.Forms.SortOrder.Ascending)
                {
                    // Both cells must pass the test (the & evaluates both sides). With "10" and
                    // "9" the numeric compare puts 9 first, where a plain string compare would put
                    // "10" first.
                    if (Microsoft.VisualBasic.CompilerServices.Versioned.IsNumeric(string_x) & Microsoft.VisualBasic.CompilerServices.Versioned.IsNumeric(string_y))
                    {
                        return Microsoft.VisualBasic.Conversion.Val(string_x).CompareTo(Microsoft.VisualBasic.Conversion.Val(string_y));
                    }
                    else if (Microsoft.VisualBasic.Information.IsDate(string_x) & Microsoft.VisualBasic.Information.IsDate(string_y))
                    {
                        return DateTime.Parse(string_x).CompareTo(DateTime.Parse(string_y));
                    }
                    else
                        return string.Compare(string_x, string_y);
                }
                else if (Microsoft.VisualBasic.CompilerServices.Versioned.IsNumeric(string_x) & Microsoft.VisualBasic.CompilerServices.Versioned.IsNumeric(string_y))
                {
                    return Microsoft.VisualBasic.Conversion.Val(string_y).CompareTo(Microsoft.VisualBasic.Conversion.Val(string_x));
                }
                else if (Microsoft.VisualBasic.Information.IsDate(string_x) & Microsoft.VisualBasic.Information.IsDate(string_y))
                {
                    return DateTime.Parse(string_y).CompareTo(DateTime.Parse(string_x));
                }
                else
                    return string.Compare(string_y, string_x);
            }
        }


        /// <summary>
        /// Load is hooked before the designer code runs. serverOS only gets its real value in
        /// Form1_Load.
        /// </summary>
        public Form1()
        {
            Load += Form1_Load;
            serverOS = false;
            InitializeComponent();
        }
        /// <summary>
        /// Root of the system drive with a trailing backslash, for example "C:\". Mount and Unmount
        /// place the snapshot link directly under it.
        /// </summary>
        private string SystemDrive;
        /// <summary>
        /// True when the OS caption contains "Server". It picks the column layout, the visible
        /// buttons, and where Mount and Unmount read the snapshot path.
        /// </summary>
        private bool serverOS;

        /// <summary>
        /// Native removal of a restore point by its sequence number. The delete handler treats a
        /// return value of 0 as success.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("srclient.dll", EntryPoint = "SRRemoveRestorePoint")]
        public static extern uint SRRemoveRestorePoint(uint dwRPNum);
        /// <summary>
        /// Win32 symbolic link creation. Mount passes flag 1, the directory flag, and this returns
        /// true on success.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern bool CreateSymbolicLink([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string lpSymLinkFileName, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string lpTargetFileName, uint dwFlags);
        /// <summary>
        /// Sets up the form once. The OS caption is read first because every later branch depends
        /// on serverOS.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            string Caption = null;

            // Query the operating system name using WMI
            string query = "SELECT * FROM Win32_OperatingSystem";
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(query);
            // Only the first Win32_OperatingSystem instance is used.
            using (ManagementObjectCollection.ManagementObjectEnumerator osEnumerator = searcher.Get().GetEnumerator())
            {
                if (osEnumerator.MoveNext())
                {
                    ManagementObject os = (ManagementObject)osEnumerator.Current;
                    // The caption is trimmed and also shown in lblOSName.
                    Caption = os.Properties["Caption"].Value.ToString().Trim();
                    Console.WriteLine(Caption);
                    lblOSName.Text = Caption;
                }
            }
            // Contains is case-sensitive, so only a caption with "Server" in that exact case
            // selects the server layout.
            if (Caption.Contains("Server"))
            {
                serverOS = true;
                Console.WriteLine("Server OS detected");
            }
            else
            {
                serverOS = false;
                Console.WriteLine("Non server OS detected");
            }

            // %SystemDrive% expands to a drive such as "C:", and the next line appends "\" so a
            // name can be joined directly onto it.
            SystemDrive = Environment.ExpandEnvironmentVariables("%SystemDrive%");
            SystemDrive += @"\";

            // get and display if system restore disabled or enabled
            if (!serverOS)
                CheckSystemRestoreState();
            else
                lblSystemRestoreEnabledDisabledTitle.Visible = false;

            // hide server non server buttons
            if (serverOS)
            {
                // On server systems only listing, mounting and unmounting shadow copies remain
                // available.
                btnLaunchSystemProtection.Visible = false;
                btnCreateSystemRestore.Visible = false;
                btnEnableSystemRestore.Visible = false;
                btnDisableSystemRestore.Visible = false;
                btnDeleteSystemRestore.Visible = false;
                btnRestoreSystemRestore.Visible = false;
                btnListSystemRestore.Visible = false;
                btnListShadowCopy.Visible = true;
            }
            else
            {
                // On client systems listing goes through btnListSystemRestore, which joins
                // snapshots to restore points.
                btnListShadowCopy.Visible = false;
            }

            // display different sys restore or shadow copy info depending on environment OS
            if (serverOS)
            {
                // The same two labels are filled by GetDiskSpaceUsedByRestorePoints in both
                // layouts; only their titles change.
                lblDiskSpaceTitle.Text = "Disk space used by Shadow Copy:";
                lblMaxSpaceAvailableToSystemRestoreTitle.Text = "Max space available to Shadow Copy:";
            }
            else
            {
                lblDiskSpaceTitle.Text = "Disk space used by System Restore:";
                lblMaxSpaceAvailableToSystemRestoreTitle.Text = "Max space available to System Restore:";
            }

            // layout listview with appropriate columns for restore or shadow copy
            lvRestorePoints.View = System.Windows.Forms.View.Details;
            lvRestorePoints.GridLines = true;
            // Headers cannot be clicked, so the only sorting is the one done after each listing.
            lvRestorePoints.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            lvRestorePoints.FullRowSelect = true;
            lvRestorePoints.ShowItemToolTips = true;
            // Single selection matches the handlers, which all read only SelectedItems[0].
            lvRestorePoints.MultiSelect = false;
            if (!serverOS)
            {
                // Client layout: the Delete and Restore handlers read the sequence number from
                // column 1, so this column order must not change.
                lvRestorePoints.Columns.Add("Date/Time", 120);
                lvRestorePoints.Columns.Add("Seq. Number", 90);
                lvRestorePoints.Columns.Add("Drive", 50);
                lvRestorePoints.Columns.Add("Type", 120);
                lvRestorePoints.Columns.Add("Description", 350);
            }
            else
            {
                // Server layout: Mount and Unmount read the snapshot device path from column 3.
                lvRestorePoints.Columns.Add("Date/Time", 120);
                lvRestorePoints.Columns.Add("Drive", 50);
                lvRestorePoints.Columns.Add("Snapshot ID", 220);
                lvRestorePoints.Columns.Add("Snapshot Path", 320);
            }

            // set shadow copies menu state
            btnUnmountSystemRestore.Enabled = false;

            // set status box read only
            tbStatusSystemRestore.ReadOnly = true;
            // removed so cursor doesn't display over object
            tbStatusSystemRestore.TabStop = false;
        }

        /// <summary>
        /// For each VSS snapshot, looks through all SystemRestore instances for one created between
        /// 0 and 60 seconds before the snapshot. A row is added only when such a match is found.
        /// The snapshot device path goes into the row's Tag and tooltip rather than a column. Both
        /// the restore points and Win32_Volume are queried again for every snapshot.
        /// </summary>
        private void btnListSystemRestore_Click(object sender, EventArgs e)
        {
            // listing restore points is the same for both server and client environments except the columns are different
            // so binding to the object is done during output
            // list all restore points that are visible through WMI query into listview
            // List Restore Points using WMI

            lvRestorePoints.Items.Clear();
         
            // The backup components are initialised for backup, and the context is then set to All
            // so QuerySnapshots returns snapshots of every context, not only backup ones.
            var component = VssFactoryProvider.Default.GetVssFactory().CreateVssBackupComponents();
            component.InitializeForBackup(null);
            component.SetContext(VssSnapshotContext.All);

            foreach (VssSnapshotProperties snapshot in component.QuerySnapshots())
            {
                string Description = "";
                int SequenceNumber = 0;
                string Type = "";
                string DriveLetter = "";
                var creation = snapshot.CreationTimestamp;
                // Device object of the snapshot, a path such as
                // \\?\GLOBALROOT\Device\HarddiskVolumeShadowCopyN. Mount builds its link from it.
                var SnapshotPath = snapshot.SnapshotDeviceObject;
                var restorePointsClass = new System.Management.ManagementClass(@"root\default:SystemRestore");
                var volumeQueryText = "Select * from Win32_Volume";

                foreach (var instance in restorePointsClass.GetInstances())
                {
                    var restorePointCreationTimeString = instance.GetPropertyValue("CreationTime").ToString();
                    var restorePointCreation = System.Management.ManagementDateTimeConverter.ToDateTime(restorePointCreationTimeString);

                    // Seconds from the restore point to the snapshot. For a restore point at
                    // 10:00:00, a snapshot at 10:00:40 gives 40 and matches, while one at 09:59:50
                    // gives -10 and is skipped.
                    var secondsDiff = DateAndTime.DateDiff(
                        DateInterval.Second,
                        restorePointCreation,
                        creation,
                        FirstDayOfWeek.Sunday,
                        FirstWeekOfYear.Jan1
                    );

                    // If more than one restore point falls in the window, the last one enumerated
                    // overwrites the fields set by earlier ones.
                    if (secondsDiff >= 0 && secondsDiff <= 60)
                    {
                        Description = Conversions.ToString(instance.GetPropertyValue("Description"));
                        // SequenceNumber doubles as the matched flag: it stays 0 unless a restore
                        // point was found.
                        SequenceNumber = Conversions.ToInteger(instance.GetPropertyValue("SequenceNumber"));

                        // Turns the numeric restore point type into a label; codes not listed are
                        // shown as their raw number.
                        switch (Conversions.ToInteger(instance.GetPropertyValue("RestorePointType")))
                        {
                            case 0:
                                {
                                    Type = "Application Install";
                                    break;
                                }
                            case 1:
                                {
                                    Type = "Application Uninstall";
                                    break;
                                }
                            case 6:
                                {
                                    Type = "Restore";
                                    break;
                                }
                            case 7:
                                {
                                    Type = "System Checkpoint";
                                    break;
                                }
                            case 10:
                                {
                                    Type = "Device Driver Install";
                                    break;
                                }
                            case 11:
                                {
                                    Type = "First Run";
                                    break;
                                }
                            case 12:
                                {
                                    Type = "Application Modified";
                                    break;
                                }
                            case 13:
                                {
                                    Type = "Cancelled Operation";
                                    break;
                                }
                            case 14:
                                {
                                    Type = "Backup";
                                    break;
                                }
                            case 15:
                                {
                                    Type = "Windows Backup";
                                    break;
                                }
                            case 16:
                                {
                                    Type = "Manual";
                                    break;
                                }
                            case 18:
                                {
                                    Type = "Critical Update";
                                    break;
                                }
                            default:
                                {
                                    Type = instance.GetPropertyValue("RestorePointType").ToString();
                                    break;
                                }
                        }
                    }
                }
                // Finds the drive letter by comparing each volume's DeviceID with the snapshot's
                // original volume name. DriveLetter keeps "" when no volume matches.
                var driveLetterSearcher = new System.Management.ManagementObjectSearcher(volumeQueryText);

                foreach (ManagementObject volume in driveLetterSearcher.Get())
                {
                    var pathNameFromOS = volume["DeviceID"].ToString();
                    if (string.Compare(pathNameFromOS, snapshot.OriginalVolumeName) == 0)
                    {
                        DriveLetter = (string)volume["DriveLetter"];
                    }
                }

                // Snapshots with no restore point in the window are left out of the client list.
                if (SequenceNumber != 0)
                {
                    // Column 0 holds the creation time as text; the comparer parses it back to
                    // sort newest first.
                    System.Windows.Forms.ListViewItem lvi = new System.Windows.Forms.ListViewItem(Conversions.ToString(creation));
                    // Client rows keep the device path only in Tag, which Mount and Unmount read
                    // when serverOS is false.
                    lvi.Tag = SnapshotPath;
                    lvi.SubItems.Add(SequenceNumber.ToString());
                    lvi.SubItems.Add(DriveLetter);
                    lvi.SubItems.Add(Type);
                    lvi.SubItems.Add(Description);
                    lvi.ToolTipText = SnapshotPath;
                    this.lvRestorePoints.Items.Add(lvi);
                }
               
            }
            component.Dispose();

            // Descending order on column 0 puts the newest snapshot at the top.
            var order = System.Windows.Forms.SortOrder.Descending;
            lvRestorePoints.ListViewItemSorter = new ListViewComparer(0, order);
            lvRestorePoints.Sort();
            // get disk space used by restore points and populate tb
            GetDiskSpaceUsedByRestorePoints();
        }

        /// <summary>
        /// Lists every snapshot with no restore-point filtering. The device path is put in column
        /// 3, where the server branch of Mount and Unmount looks for it, instead of in Tag. Drive
        /// letters are resolved the same way as in the client listing.
        /// </summary>
        private void btnListShadowCopy_Click(object sender, EventArgs e)
        {
            lvRestorePoints.Items.Clear();
          
            var component = VssFactoryProvider.Default.GetVssFactory().CreateVssBackupComponents();
            component.InitializeForBackup(null);
            component.SetContext(VssSnapshotContext.All);

            foreach (VssSnapshotProperties snapshot in component.QuerySnapshots())
            {
                string DriveLetter = "";

                // The GUID is shown as text in column 2.
                var snapshotId = snapshot.SnapshotId;

                var creation = snapshot.CreationTimestamp;
                var SnapshotPath = snapshot.SnapshotDeviceObject;

                // Query the volumes from the WMI provider
                var driveLetterSearcher = new System.Management.ManagementObjectSearcher("Select * from Win32_Volume");
                foreach (System.Management.ManagementObject volume in driveLetterSearcher.Get())
                {
                    var pathNameFromOS = volume["DeviceID"].ToString();
                    if (string.Compare(pathNameFromOS, snapshot.OriginalVolumeName) == 0)
                    {
                        DriveLetter = (string)volume["DriveLetter"];
                    }
                }
                System.Windows.Forms.ListViewItem lvi = new System.Windows.Forms.ListViewItem(Conversions.ToString(creation));
                lvi.SubItems.Add(DriveLetter);
                lvi.SubItems.Add(snapshotId.ToString());
                lvi.SubItems.Add(SnapshotPath);
                this.lvRestorePoints.Items.Add(lvi);
            }
            // The VSS components are released before sorting and the size query.
            component.Dispose();

            var order = System.Windows.Forms.SortOrder.Descending;
            lvRestorePoints.ListViewItemSorter = new ListViewComparer(0, order);
            lvRestorePoints.Sort();

            // display total disk space used by shadow copies
            GetDiskSpaceUsedByRestorePoints();
        }

        /// <summary>
        /// Reads the selected row's device path and links it to a directory named after the path's
        /// last segment on the system drive. For example,
        /// \\?\GLOBALROOT\Device\HarddiskVolumeShadowCopy3 becomes C:\HarddiskVolumeShadowCopy3,
        /// which is then opened in Explorer.
        /// </summary>
        private void btnMountSystemRestore_Click(object sender, EventArgs e)
        {
            // if no restore point or shadow copy has been selected then notify user and exit
            string snapshotPath = null;

            if (lvRestorePoints.SelectedItems.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show("You need to select a point in the list before you can mount it", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return;
            }

            var item = lvRestorePoints.SelectedItems[0];

            // The two layouts store the path in different places: column 3 on servers, Tag on
            // clients.
            if (serverOS)
            {
                snapshotPath = item.SubItems[3].Text;
            }
            else
            {
                snapshotPath = (string)item.Tag;
            }

            // A client row whose Tag was never set yields null here, and nothing is mounted.
            if (snapshotPath != null)
            {
                // Takes the text after the last backslash. This is computed in the same way in
                // Unmount, so both name the same link.
                var SysMountPoint = snapshotPath.Split('\\')[snapshotPath.Split('\\').Length - 1];
                var MountPointPath = SystemDrive + SysMountPoint;
                // Create Symlink
                if (CreateSymbolicLink(MountPointPath, snapshotPath + @"\", 1u))
                {
                    // Explorer is given the link path, so it browses the snapshot's contents
                    // through the link.
                    System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
                    startInfo.FileName = "explorer.exe";
                    startInfo.Arguments = MountPointPath;
                    System.Diagnostics.Process.Start(startInfo);
                    // and open symlink in explorer
                    // alter states
                    btnMountSystemRestore.Enabled = false;
                    // Everything but Unmount is locked, including the list. Unmount rebuilds the
                    // link path from the selected row, so the selection must not change while a
                    // link exists.
                    btnUnmountSystemRestore.Enabled = true;
                    btnListSystemRestore.Enabled = false;
                    btnListShadowCopy.Enabled = false;
                    btnCreateSystemRestore.Enabled = false;
                    btnDisableSystemRestore.Enabled = false;
                    btnEnableSystemRestore.Enabled = false;
                    btnRestoreSystemRestore.Enabled = false;
                    btnLaunchSystemProtection.Enabled = false;
                    btnDeleteSystemRestore.Enabled = false;
                    lvRestorePoints.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Rebuilds the link path from the still-selected row, deletes the link, and then unlocks
        /// the controls. With no selection it returns at once and the controls stay as they were.
        /// </summary>
        private void btnUnmountSystemRestore_Click(object sender, EventArgs e)
        {
            // if no shadow copy has been selected then exit
            string snapshotPath = null;
            if (lvRestorePoints.SelectedItems.Count == 0)
                return;
            var item = lvRestorePoints.SelectedItems[0];
            if (serverOS)
            {
                snapshotPath = item.SubItems[3].Text;
            }
            else
            {
                snapshotPath = (string)item.Tag;
            }

            if (snapshotPath != null)
            {
                // Same name derivation as in Mount, so the path matches the link that Mount
                // created.
                var SysMountPoint = snapshotPath.Split('\\')[snapshotPath.Split('\\').Length - 1];
                var MountPointPath = SystemDrive + SysMountPoint;

                // delete symlink
                System.IO.Directory.Delete(MountPointPath);

                // alter states
                btnMountSystemRestore.Enabled = true;
                // Every control is re-enabled here, whatever the System Restore state.
                btnUnmountSystemRestore.Enabled = false;
                btnListSystemRestore.Enabled = true;
                btnListShadowCopy.Enabled = true;
                btnCreateSystemRestore.Enabled = true;
                btnDisableSystemRestore.Enabled = true;
                btnEnableSystemRestore.Enabled = true;
                btnRestoreSystemRestore.Enabled = true;
                btnLaunchSystemProtection.Enabled = true;
                btnDeleteSystemRestore.Enabled = true;
                lvRestorePoints.Enabled = true;
            }

            // On clients, re-applies the enabled or disabled state from the registry, overriding
            // the blanket re-enable above.
            if (!serverOS)
            {
                CheckSystemRestoreState();
            }
        }

        /// <summary>
        /// Deletes the selected restore point by the sequence number in column 1 after a Yes/No
        /// confirmation. On success it relists and reports the result in the status box.
        /// </summary>
        private void btnDeleteSystemRestore_Click(object sender, EventArgs e)
        {
            // check if a shadow copy or restore point has been selected
            var anySelected = lvRestorePoints.SelectedItems.Count != 0;
            if (anySelected)
            {
                try
                {
                    // Column 1 holds the sequence number only in the client layout, and
                    // SRRemoveRestorePoint expects that number. Any conversion or native failure
                    // is shown in the status box by the catch below.
                    var rpNum = lvRestorePoints.SelectedItems[0].SubItems[1].Text;
                    if (rpNum != null)
                    {
                        // Nothing is removed unless the user answers Yes.
                        var res = System.Windows.Forms.MessageBox.Show("Are you sure you want to remove system restore point " + rpNum + "?", "Confirm", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation);
                        if (res == System.Windows.Forms.DialogResult.Yes)
                        {
                            // The column text, for example "125", is converted to 125u for the
                            // native call.
                            var errcode = SRRemoveRestorePoint(Conversions.ToUInteger(rpNum));
                            if(errcode == 0)
                            {
                                // PerformClick runs the list handler on this thread, so the list
                                // is rebuilt before the status text is set.
                                btnListSystemRestore.PerformClick();
                                GetDiskSpaceUsedByRestorePoints();
                                tbStatusSystemRestore.Text = "Restore point " + rpNum + " deleted successfully";
                            }
                            else
                            {
                                System.Windows.Forms.MessageBox.Show("Error deleting restore point", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    tbStatusSystemRestore.Text = ex.ToString();
                }
            }
            else // notify the user that no shadow copy or restore point has been selected and exit gracefully
            {
                System.Windows.Forms.MessageBox.Show("You need to select a point in the list before you can delete it", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Opens the System Properties control panel through RunDll32; the trailing argument
        /// selects which page opens.
        /// </summary>
        private void btnLaunchSystemProtection_Click(object sender, EventArgs e)
        {
            // run dll to open system protection
            System.Diagnostics.Process.Start("C:\\Windows\\System32\\RunDll32.exe", "shell32.dll,Control_RunDLL sysdm.cpl,,4");
        }

        /// <summary>
        /// Locks the controls, sets both restore point frequency values to 0, and creates a restore
        /// point through WMI. It then writes the frequency values back, waits five seconds on the
        /// UI thread, unlocks the controls and relists. Unmount is not touched because no link
        /// exists while these controls are enabled.
        /// </summary>
        private void btnCreateSystemRestore_Click(object sender, EventArgs e)
        {
            tbStatusSystemRestore.Text = "Creating restore point - please wait";

            // alter states
            btnMountSystemRestore.Enabled = false;
            btnListSystemRestore.Enabled = false;
            btnListShadowCopy.Enabled = false;
            btnCreateSystemRestore.Enabled = false;
            btnDisableSystemRestore.Enabled = false;
            btnEnableSystemRestore.Enabled = false;
            btnRestoreSystemRestore.Enabled = false;
            btnLaunchSystemProtection.Enabled = false;
            btnDeleteSystemRestore.Enabled = false;
            lvRestorePoints.Enabled = false;

            // Dismiss shadow copy frequency rules so you can create a shadow copy instantly after another
            Microsoft.VisualBasic.MyServices.RegistryProxy registry = new Microsoft.VisualBasic.Devices.Computer().Registry;
            registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion\SystemRestore", "RPGlobalInterval", 0);
            registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion\SystemRestore", "SystemRestorePointCreationFrequency", 0);

            // A failure of the WMI call is shown in the status box; the registry and buttons are
            // restored below either way.
            try
            {
                // crude but effective way to create restore point because shadowcopy api needs freeze / thaw to be integrated into program
                object srRestore = Interaction.GetObject(@"winmgmts:\\.\root\default:Systemrestore");
                if (srRestore != null)
                {
                    // CreateRestorePoint is called with a description, type 7 (which the listing
                    // shows as "System Checkpoint") and a second code, and a return value of 0
                    // counts as success.
                    if (Operators.ConditionalCompareObjectEqual(NewLateBinding.LateGet(srRestore, null, "CreateRestorePoint", new object[] { "Manually created checkpoint", 7, 100 }, null, null, null), 0, false))
                    {
                        System.Diagnostics.Debug.Print("Restore Point created successfully");
                        tbStatusSystemRestore.Text = "Restore Point created successfully";
                    }
                    else
                    {
                        System.Diagnostics.Debug.Print("Could not create restore point!");
                        tbStatusSystemRestore.Text = "Could not create restore point!";
                    }
                }
            }
            catch (Exception ex)
            {
                tbStatusSystemRestore.Text = ex.ToString();
            }

            // restore both intervals back to once per 24 hours (86400 seconds, 1440 minutes)
            registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion\SystemRestore", "RPGlobalInterval", 86400);
            registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion\SystemRestore", "SystemRestorePointCreationFrequency", 1440);

            // Sleep 5 seconds
            System.Threading.Thread.Sleep(5000);

            // alter states after create
            btnMountSystemRestore.Enabled = true;
            btnListSystemRestore.Enabled = true;
            btnListShadowCopy.Enabled = true;
            btnCreateSystemRestore.Enabled = true;
            btnDisableSystemRestore.Enabled = true;
            btnEnableSystemRestore.Enabled = true;
            btnRestoreSystemRestore.Enabled = true;
            btnLaunchSystemProtection.Enabled = true;
            btnDeleteSystemRestore.Enabled = true;
            lvRestorePoints.Enabled = true;

            // list restore point showing newly created restore point
            btnListSystemRestore.PerformClick();

            // get disk space used by restore points and populate tb
            GetDiskSpaceUsedByRestorePoints();
        }

        /// <summary>
        /// Calls the WMI SystemRestore class's Enable method on the local machine, then refreshes
        /// the label and buttons from the registry.
        /// </summary>
        private void btnEnableSystemRestore_Click(object sender, EventArgs e)
        {
            System.Management.ManagementScope lMgmtScope = new System.Management.ManagementScope(@"\\localhost\root\default");
            System.Management.ManagementPath lMgmtPath = new System.Management.ManagementPath("SystemRestore");
            System.Management.ObjectGetOptions lObjectGetOptions = new System.Management.ObjectGetOptions();

            System.Management.ManagementClass lManagementClass = new System.Management.ManagementClass(lMgmtScope, lMgmtPath, lObjectGetOptions);
            System.Management.ManagementBaseObject inParams = lManagementClass.GetMethodParameters("Enable");
            // Enable is called with its in-parameters at their defaults; the drive argument is not
            // filled in. The state is then read back from the registry.
            lManagementClass.InvokeMethod("Enable", inParams, null);

            // re- check if enabled or disabled
            CheckSystemRestoreState();
        }

        /// <summary>
        /// Calls the WMI SystemRestore class's Disable method, then refreshes the label and buttons
        /// through CheckSystemRestoreState.
        /// </summary>
        private void btnDisableSystemRestore_Click(object sender, EventArgs e)
        {
            System.Management.ManagementScope lMgmtScope = new System.Management.ManagementScope(@"\\localhost\root\default");
            System.Management.ManagementPath lMgmtPath = new System.Management.ManagementPath("SystemRestore");
            System.Management.ObjectGetOptions lObjectGetOptions = new System.Management.ObjectGetOptions();

            System.Management.ManagementClass lManagementClass = new System.Management.ManagementClass(lMgmtScope, lMgmtPath, lObjectGetOptions);
            System.Management.ManagementBaseObject inParams = lManagementClass.GetMethodParameters("Disable");

            // Disable is called with its in-parameters at their defaults. The state is then re-read
            // from the registry.
            lManagementClass.InvokeMethod("Disable", inParams, null);

            // re check if enabled or disabled
            CheckSystemRestoreState();
        }

        /// <summary>
        /// Reads the sequence number from column 1 of the selected row, asks WMI to restore to that
        /// point, and restarts the computer at once if the call returns 0. Conversion or call
        /// failures are written to the status box.
        /// </summary>
        private void btnRestoreSystemRestore_Click(object sender, EventArgs e)
        {
            try
            {
                // The WMI object is bound before the selection check, so binding errors are caught
                // even when nothing is selected.
                object srRestore = Interaction.GetObject(@"winmgmts:\\.\root\default:Systemrestore");
                if (lvRestorePoints.SelectedItems.Count == 0)
                {
                    System.Windows.Forms.MessageBox.Show("You need to select a point in the list before you can restore it", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    return;
                }
                var item = lvRestorePoints.SelectedItems[0];
                // A non-numeric cell makes this throw, and the catch below reports it.
                var seq = Conversions.ToInteger(item.SubItems[1].Text);
                tbStatusSystemRestore.Text = "Restore in progress - computer will automatically reboot shortly";
                // The reboot is started only when Restore returns 0 (accepted). The restore is
                // meant to take effect during this restart.
                if (Operators.ConditionalCompareObjectEqual(NewLateBinding.LateGet(srRestore, null, "Restore", new object[] { seq }, null, null, null), 0, false))
                    System.Diagnostics.Process.Start("shutdown", "-r -t 00");
                else
                    tbStatusSystemRestore.Text = "Could not restore system restore point " + seq + "!";
            }
            catch (Exception ex)
            {
                tbStatusSystemRestore.Text = ex.ToString();
            }
        }

        /// <summary>
        /// Reads RPSessionInterval from the 64-bit view of HKLM, so a 32-bit process reads the
        /// native key rather than the redirected one. A value of 1 means Enabled, any other value
        /// means Disabled, and a missing value means Unknown. Each case sets the label and the
        /// enabled state of the buttons and the list.
        /// </summary>
        public void CheckSystemRestoreState()
        {

            RegistryKey hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
            // Conversions.ToString gives null for a missing value, which leads to the Unknown
            // branch.
            var value = Conversions.ToString(hklm.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion\SystemRestore").GetValue("RPSessionInterval"));
            if (value != null)
            {
                // The value is compared as a number, so a stored integer 1 and the text "1" both
                // count as enabled.
                if (Conversions.ToDouble(value) == 1)
                {
                    lblSystemRestoreEnabledDisabled.Text = "Enabled";
                    lblSystemRestoreEnabledDisabled.ForeColor = System.Drawing.Color.Black;
                    btnEnableSystemRestore.Enabled = false;
                    btnDisableSystemRestore.Enabled = true;
                    btnMountSystemRestore.Enabled = true;
                    btnListSystemRestore.Enabled = true;
                    btnListShadowCopy.Enabled = true;
                    btnCreateSystemRestore.Enabled = true;
                    btnRestoreSystemRestore.Enabled = true;
                    btnDeleteSystemRestore.Enabled = true;
                    lvRestorePoints.Enabled = true;
                }
                else
                {
                    lblSystemRestoreEnabledDisabled.Text = "Disabled";
                    lblSystemRestoreEnabledDisabled.ForeColor = System.Drawing.Color.Red;
                    btnEnableSystemRestore.Enabled = true;
                    btnDisableSystemRestore.Enabled = false;
                    // While disabled, listing, mounting, creating, restoring and deleting are all
                    // blocked; only Enable stays available.
                    btnMountSystemRestore.Enabled = false;
                    btnListSystemRestore.Enabled = false;
                    btnListShadowCopy.Enabled = false;
                    btnCreateSystemRestore.Enabled = false;
                    btnRestoreSystemRestore.Enabled = false;
                    btnDeleteSystemRestore.Enabled = false;
                    lvRestorePoints.Enabled = false;
                }
            }
            else
            {
                // When the state cannot be read, every action is left enabled so the user can
                // still try them.
                lblSystemRestoreEnabledDisabled.Text = "Unknown";
                lblSystemRestoreEnabledDisabled.ForeColor = System.Drawing.Color.Red;
                btnEnableSystemRestore.Enabled = true;
                btnDisableSystemRestore.Enabled = true;
                btnMountSystemRestore.Enabled = true;
                btnListSystemRestore.Enabled = true;
                btnListShadowCopy.Enabled = true;
                btnCreateSystemRestore.Enabled = true;
                btnRestoreSystemRestore.Enabled = true;
                btnDeleteSystemRestore.Enabled = true;
                lvRestorePoints.Enabled = true;
            }
        }

        /// <summary>
        /// Sums UsedSpace and MaxSpace over every Win32_ShadowStorage instance and shows both
        /// totals through ConvertBytes_Size. With no instances both labels read "0.0 Bytes". Only a
        /// ManagementException turns the labels to "Unknown"; any other error reaches the caller.
        /// </summary>
        public void GetDiskSpaceUsedByRestorePoints()
        {
            long totalRestorePointsUse = 0L;
            decimal maxRestorePointsSize = 0;
            try
            {
                var shadowStorageClass = new ManagementClass("Win32_ShadowStorage");
                var shadowStorageAreas = shadowStorageClass.GetInstances();


                foreach (System.Management.ManagementObject shadowStorage in shadowStorageAreas)
                {
                    // WMI returns these sizes as numeric objects; going through ToString lets
                    // Convert parse them whatever their boxed type.
                    totalRestorePointsUse += Convert.ToInt64(shadowStorage.GetPropertyValue("UsedSpace").ToString());
                    maxRestorePointsSize += Convert.ToDecimal(shadowStorage.GetPropertyValue("MaxSpace").ToString());
                }
                // The long total converts implicitly to decimal for ConvertBytes_Size.
                lblDiskSpaceUsedBySystemRestore.Text = ConvertBytes_Size(totalRestorePointsUse);
                lblMaxSpaceAvailableToSystemRestore.Text = ConvertBytes_Size(maxRestorePointsSize);
            }
            catch (ManagementException)
            {
                lblDiskSpaceUsedBySystemRestore.Text = "Unknown";
                lblMaxSpaceAvailableToSystemRestore.Text = "Unknown";
            }
        }

        /// <summary>
        /// Scales a byte count by powers of 1024 and formats it with the current culture's group
        /// and decimal separators. Each branch uses its own number of decimals.
        /// </summary>
        private static string ConvertBytes_Size(decimal bytes)
        {
            string sizeText;
            if (bytes < 1024m)
            {
                // Below 1024 one decimal is kept, so 512 shows as "512.0 Bytes".
                sizeText = bytes.ToString("n1") + " Bytes";
            }
            else if (bytes < 1048576m)
            {
                // Kilobytes are shown whole: 1800 bytes is 1.76 KB and shows as "2 KB".
                sizeText = (bytes / 1024m).ToString("n0") + " KB";
            }
            else if (bytes >= 1048576m && bytes < 1073741824m)
            {
                // 3145728 bytes is exactly 3 MB and shows as "3.0 MB".
                sizeText = (bytes / 1048576m).ToString("n1") + " MB";
            }
            else if (bytes >= 1073741824m && bytes < 1099511627776m)
            {
                // 5368709120 bytes is 5 GB and shows as "5.00 GB".
                sizeText = (bytes / 1073741824m).ToString("n2") + " GB";
            }
            else
            {
                // Everything from 1099511627776 bytes up is shown in TB; that exact amount shows
                // as "1.0 TB".
                sizeText = (bytes / 1099511627776m).ToString("n1") + " TB";
            }
            return sizeText;
        }
    }
}
