// Stand-in for AlphaVSS (Alphaleonis.Win32.Vss), which is not served here. Its snapshots are the
// stand-in machine's Win32_ShadowCopy instances. Only the members that Shadow Copy Explorer calls.
using System;
using System.Collections.Generic;
using System.Management;

namespace Alphaleonis.Win32.Vss
{
    public enum VssSnapshotContext
    {
        All = -1
    }

    public class VssSnapshotProperties
    {
        public Guid SnapshotId { get; internal set; }
        public DateTime CreationTimestamp { get; internal set; }
        public string SnapshotDeviceObject { get; internal set; }
        public string OriginalVolumeName { get; internal set; }
    }

    public class VssFactoryProvider
    {
        public static VssFactoryProvider Default { get; } = new VssFactoryProvider();

        public VssFactory GetVssFactory()
        {
            return new VssFactory();
        }
    }

    public class VssFactory
    {
        public VssBackupComponents CreateVssBackupComponents()
        {
            return new VssBackupComponents();
        }
    }

    public class VssBackupComponents : IDisposable
    {
        // The stand-in machine has no writers to gather, one kind of snapshot and no session to
        // release, so there is nothing to set up or dispose and every context sees all snapshots.
        public void InitializeForBackup(string bwcXml)
        {
        }

        public void SetContext(VssSnapshotContext context)
        {
        }

        public void Dispose()
        {
        }

        public IEnumerable<VssSnapshotProperties> QuerySnapshots()
        {
            foreach (ManagementBaseObject copy in new ManagementClass("Win32_ShadowCopy").GetInstances())
            {
                yield return new VssSnapshotProperties
                {
                    SnapshotId = new Guid((string)copy["ID"]),
                    CreationTimestamp = ManagementDateTimeConverter.ToDateTime((string)copy["InstallDate"]),
                    SnapshotDeviceObject = (string)copy["DeviceObject"],
                    OriginalVolumeName = (string)copy["VolumeName"]
                };
            }
        }
    }
}
