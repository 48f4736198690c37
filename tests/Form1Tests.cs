using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Shadow_Copy_Explorer.Tests
{
    /// <summary>Each job of the window, started as a user starts it, on the stand-in machine.</summary>
    public class Form1Tests : StandInMachine
    {
        private const string ShadowCopyPath = @"\\?\GLOBALROOT\Device\HarddiskVolumeShadowCopy";

        [Fact]
        public void OpensInClientLayoutWithSystemRestoreState()
        {
            Open();
            Assert.Equal("Microsoft Windows 10 Pro", Find<Label>("lblOSName").Text);
            Assert.Equal("Enabled", Find<Label>("lblSystemRestoreEnabledDisabled").Text);
            Assert.True(Find<Button>("btnListSystemRestore").Visible);
            Assert.False(Find<Button>("btnListShadowCopy").Visible);
            Assert.False(Find<Button>("btnEnableSystemRestore").Enabled);
            Assert.Equal(5, List.Columns.Count);
        }

        [Fact]
        public void OpensInServerLayoutWithShadowCopiesOnly()
        {
            WriteInstance("root/cimv2/Win32_OperatingSystem", "1", "Caption=Microsoft Windows Server 2019 Standard");
            Open();
            Assert.True(Find<Button>("btnListShadowCopy").Visible);
            Assert.False(Find<Button>("btnListSystemRestore").Visible);
            Assert.False(Find<Button>("btnDeleteSystemRestore").Visible);
            Assert.False(Find<Label>("lblSystemRestoreEnabledDisabledTitle").Visible);
            Assert.Equal("Disk space used by Shadow Copy:", Find<Label>("lblDiskSpaceTitle").Text);
            Assert.Equal(4, List.Columns.Count);
        }

        [Fact]
        public void ListShowsMatchedRestorePointsNewestFirst()
        {
            Open();
            Click("btnListSystemRestore");
            // Shadow copy 4 has no restore point 0 to 60 seconds before it and is left out.
            Assert.Equal(3, List.Items.Count);
            Assert.Equal(new[] { "53", "C:", "Device Driver Install", "Example Driver update" }, Row(0));
            Assert.Equal(new[] { "52", "C:", "System Checkpoint", "Automatic Restore Point" }, Row(1));
            Assert.Equal(new[] { "51", "C:", "Application Install", "Installed Example App" }, Row(2));
            Assert.Equal(ShadowCopyPath + "3", List.Items[0].Tag);
            Assert.Equal("1.50 GB", Find<Label>("lblDiskSpaceUsedBySystemRestore").Text);
            Assert.Equal("10.00 GB", Find<Label>("lblMaxSpaceAvailableToSystemRestore").Text);
        }

        [Fact]
        public void ServerListShowsEveryShadowCopyNewestFirst()
        {
            WriteInstance("root/cimv2/Win32_OperatingSystem", "1", "Caption=Microsoft Windows Server 2019 Standard");
            Open();
            Click("btnListShadowCopy");
            Assert.Equal(4, List.Items.Count);
            Assert.Equal(new[] { "", "7c1e5a2b-0000-0000-0000-000000000004", ShadowCopyPath + "4" }, Row(0));
            Assert.Equal(new[] { "C:", "7c1e5a2b-0000-0000-0000-000000000001", ShadowCopyPath + "1" }, Row(3));
            Assert.Equal("1.50 GB", Find<Label>("lblDiskSpaceUsedBySystemRestore").Text);
        }

        [Fact]
        public void DisableThenEnableFlipsTheStateAndButtons()
        {
            Open();
            Click("btnDisableSystemRestore");
            Assert.Equal("Disabled", Find<Label>("lblSystemRestoreEnabledDisabled").Text);
            Assert.True(Find<Button>("btnEnableSystemRestore").Enabled);
            Assert.False(Find<Button>("btnListSystemRestore").Enabled);
            Click("btnEnableSystemRestore");
            Assert.Equal("Enabled", Find<Label>("lblSystemRestoreEnabledDisabled").Text);
            Assert.False(Find<Button>("btnEnableSystemRestore").Enabled);
            Assert.True(Find<Button>("btnListSystemRestore").Enabled);
        }

        [Fact]
        public void MountLinksTheSnapshotAndUnmountRemovesTheLink()
        {
            Open();
            Click("btnListSystemRestore");
            List.Items[1].Selected = true;
            Click("btnMountSystemRestore");
            string link = Path.Combine(Folder, "HarddiskVolumeShadowCopy2");
            Assert.Equal(File.ReadAllText(Path.Combine(Folder, "Device", "HarddiskVolumeShadowCopy2", "notes.txt")), File.ReadAllText(Path.Combine(link, "notes.txt")));
            Assert.True(Find<Button>("btnUnmountSystemRestore").Enabled);
            Assert.False(Find<Button>("btnMountSystemRestore").Enabled);
            Assert.False(Find<Button>("btnDeleteSystemRestore").Enabled);
            Click("btnUnmountSystemRestore");
            Assert.False(Directory.Exists(link));
            Assert.True(Find<Button>("btnMountSystemRestore").Enabled);
            Assert.True(Find<Button>("btnDeleteSystemRestore").Enabled);
            Assert.False(Find<Button>("btnUnmountSystemRestore").Enabled);
        }

        [Fact]
        public void DeleteConfirmedRemovesThePoint()
        {
            Open();
            Click("btnListSystemRestore");
            List.Items[2].Selected = true;
            Assert.Equal("Confirm;", Answer(() => Click("btnDeleteSystemRestore"), "Yes"));
            Assert.Equal(new[] { "53", "52" }, new[] { Row(0)[0], Row(1)[0] });
            Assert.Equal(2, List.Items.Count);
            Assert.Equal("Restore point 51 deleted successfully", Find<TextBox>("tbStatusSystemRestore").Text);
        }

        [Fact]
        public void LaunchSystemProtectionRunsRunDll32()
        {
            // As stubs/run does: Mono looks for C:\Windows\System32\RunDll32.exe there.
            Directory.CreateDirectory("/Windows/System32");
            System.Diagnostics.Process.Start("ln", "-sf " + Path.Combine(Stubs, "bin", "RunDll32.exe") + " /Windows/System32/RunDll32.exe").WaitForExit();
            Open();
            Click("btnLaunchSystemProtection");
        }

        [Fact]
        public void MountAndDeleteWithNothingSelectedWarn()
        {
            Open();
            Click("btnListSystemRestore");
            Assert.Equal("Error;", Answer(() => Click("btnMountSystemRestore"), "OK"));
            Assert.False(Find<Button>("btnUnmountSystemRestore").Enabled);
            Assert.Equal("Error;", Answer(() => Click("btnDeleteSystemRestore"), "OK"));
            Assert.Equal(3, List.Items.Count);
        }

        [Fact]
        public void FailedRemovalShowsTheError()
        {
            Open();
            Click("btnListSystemRestore");
            List.Items[2].Selected = true;
            File.Delete(Path.Combine(Folder, "wmi", "root", "default", "SystemRestore", "51"));
            Assert.Equal("Confirm;Error;", Answer(() => Click("btnDeleteSystemRestore"), "Yes", "OK"));
            Assert.Equal("", Find<TextBox>("tbStatusSystemRestore").Text);
        }

        [Fact]
        public void MissingRegistryValueShowsUnknownWithEveryButtonOn()
        {
            SetSystemRestoreValue(null);
            Open();
            Assert.Equal("Unknown", Find<Label>("lblSystemRestoreEnabledDisabled").Text);
            Assert.True(Find<Button>("btnEnableSystemRestore").Enabled);
            Assert.True(Find<Button>("btnDisableSystemRestore").Enabled);
        }

        [Fact]
        public void DiskSpaceLabelsSumEveryStorageInReadableUnits()
        {
            Open();
            var used = Find<Label>("lblDiskSpaceUsedBySystemRestore");
            var max = Find<Label>("lblMaxSpaceAvailableToSystemRestore");
            WriteInstance("root/cimv2/Win32_ShadowStorage", "2", "UsedSpace=512\nMaxSpace=1073741824");
            Form.GetDiskSpaceUsedByRestorePoints();
            Assert.Equal("1.50 GB", used.Text);
            Assert.Equal("11.00 GB", max.Text);
            foreach (var sizes in new[] { new[] { "512", "512.0 Bytes" }, new[] { "1536", "2 KB" }, new[] { "1572864", "1.5 MB" }, new[] { "1649267441664", "1.5 TB" } })
            {
                WriteInstance("root/cimv2/Win32_ShadowStorage", "1", "UsedSpace=0\nMaxSpace=" + sizes[0]);
                WriteInstance("root/cimv2/Win32_ShadowStorage", "2", "UsedSpace=0\nMaxSpace=0");
                Form.GetDiskSpaceUsedByRestorePoints();
                Assert.Equal(sizes[1], max.Text);
            }
            Assert.Equal("0.0 Bytes", used.Text);
        }

        [Fact]
        public void MissingWmiClassShowsDiskSpaceUnknown()
        {
            Directory.Delete(Path.Combine(Folder, "wmi", "root", "cimv2", "Win32_ShadowStorage"), true);
            Open();
            Click("btnListSystemRestore");
            Assert.Equal(3, List.Items.Count);
            Assert.Equal("Unknown", Find<Label>("lblDiskSpaceUsedBySystemRestore").Text);
            Assert.Equal("Unknown", Find<Label>("lblMaxSpaceAvailableToSystemRestore").Text);
        }
    }
}
