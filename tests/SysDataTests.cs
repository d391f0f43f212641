/*
 * Exercises the static SysData class: node settings loaded on first use, a second AppDomain whose
 * configuration points the share folder at a path that cannot be made, patient age from a yyyyMMdd
 * birth date, and the title text for each status. Tests write the shared static patient fields,
 * each setting the ones it asserts on.
 */
using System;
using System.IO;
using com.soltalin;
using Xunit;

namespace com.soltalin.Tests
{
    public class SysDataTests
    {
        [Fact]
        public void FirstUseReadsShippedNodeSettingsAndCreatesShareFolder()
        {
            // LocalPath is the application base followed by "Image\".
            Assert.Equal("1", SysData.SoftNodeID);
            Assert.Equal("Workstation1", SysData.SoftNodeName);
            Assert.Equal("ImageShare", SysData.RemoteSharePath);
            Assert.Equal(AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "Image\\", SysData.LocalPath);
            // The share path is relative, so Directory.Exists resolves it against the current
            // directory.
            Assert.True(Directory.Exists(SysData.RemoteSharePath));
        }

        /// <summary>
        /// Deriving from MarshalByRefObject makes calls cross into the domain that created it, so
        /// it reads that domain's SysData statics.
        /// </summary>
        public class NodeProbe : MarshalByRefObject
        {
            public string SoftNodeID()
            {
                return SysData.SoftNodeID;
            }
        }

        [Fact]
        public void FirstUseGoesOnWhenShareFolderCannotBeCreated()
        {
            // The static constructor runs once a domain, so a second domain reads this folder's
            // App.config, whose share lies under a file: like a share not yet connected, it cannot
            // be created.
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(dir);
            File.WriteAllText(dir + "App.config", "<configuration><SoftNode ID=\"2\" Name=\"Workstation2\" />"
                + "<RemoteSharePath RemoteServer=\"" + dir + "App.config/Share\" LoginUser=\"imaging\" LoginPassword=\"imaging\" /></configuration>");
            AppDomain node = AppDomain.CreateDomain("node", null, new AppDomainSetup { ApplicationBase = dir });
            try
            {
                NodeProbe probe = (NodeProbe)node.CreateInstanceFromAndUnwrap(typeof(NodeProbe).Assembly.Location, typeof(NodeProbe).FullName);
                // Reading "2" proves the type initializer finished; had it thrown, this would fail
                // with TypeInitializationException.
                Assert.Equal("2", probe.SoftNodeID());
            }
            finally
            {
                // The finally block unloads the domain and deletes the folder even when the
                // assertion fails.
                AppDomain.Unload(node);
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void PatientAgeCountsOnlyBirthdaysReached()
        {
            DateTime today = DateTime.Now.Date;
            // One day past 30 years gives 30, one day short gives 29, and a future birth date
            // gives 0 rather than a negative age.
            SysData.PatientDOB = today.AddYears(-30).AddDays(-1).ToString("yyyyMMdd");
            Assert.Equal(30, SysData.GetPatientAge());
            SysData.PatientDOB = today.AddYears(-30).AddDays(1).ToString("yyyyMMdd");
            Assert.Equal(29, SysData.GetPatientAge());
            SysData.PatientDOB = today.AddYears(1).ToString("yyyyMMdd");
            Assert.Equal(0, SysData.GetPatientAge());

            DateTime birthday = new DateTime(2000, 6, 15);
            // This overload takes the reference date first, then the birthday; with fixed dates, a
            // birthday on that day counts and five days earlier does not.
            Assert.Equal(24, SysData.GetPatientAge(new DateTime(2024, 6, 15), birthday));
            Assert.Equal(23, SysData.GetPatientAge(new DateTime(2024, 6, 10), birthday));
            Assert.Equal(0, SysData.GetPatientAge(new DateTime(1999, 6, 15), birthday));
        }

        [Fact]
        public void PatientAgeRejectsShortBirthDate()
        {
            // Six characters lack the day and are rejected with ArgumentOutOfRangeException.
            SysData.PatientDOB = "200006";
            Assert.Throws<ArgumentOutOfRangeException>(() => SysData.GetPatientAge());
        }

        /// <summary>
        /// Statuses 0, 1 and 2 each have a label; any other value, such as 7, gives an empty one,
        /// leaving two spaces around it.
        /// </summary>
        [Theory]
        [InlineData(0, "未开始")]
        [InlineData(1, "进行中")]
        [InlineData(2, "已完成")]
        [InlineData(7, "")]
        public void TitleShowsPatientExamStateAndUser(int status, string state)
        {
            SysData.PatientID = "P001";
            SysData.PatientName = "Zhang";
            SysData.AccessionNumber = "A100";
            SysData.UserCode = "D01";
            SysData.Status = status;
            Assert.Equal("当前病人信息：P001 Zhang A100 状态：" + state + " 当前用户：D01", SysData.GetTitle());
        }
    }
}
