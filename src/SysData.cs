/*
 * Keeps session state for the whole process in static fields: the signed-in user, the department,
 * the current patient and exam, and software node settings. The static constructor runs
 * ReadSoftNodeConfig. That method loads App.config from the application base, fills the node and
 * share fields, and starts net.exe to connect the remote share. GetPatientAge counts whole years
 * from a yyyyMMdd string or from two dates, and GetTitle builds a caption from the patient, status
 * and user fields.
 */
using System;
using System.Windows.Forms;
using System.Xml;

namespace com.soltalin
{
    public class SysData
    {
        public const int UT_DOCTOR = 1;
        public const int UT_NURSE = 2;
        public const int UT_TECH = 3;
        public const int UT_ADMIN = 9;

        //医师代码
        public static string UserCode;
        //医师姓名
        public static string UserName;
        //医师密码
        public static string UserPassword;
        //医师类型
        public static int UserType;
        //科室代码
        public static string DepartCode;
        //科室名称
        public static string DepartName;
        //病人身份号
        public static string PatientID;
        //病人姓名
        public static string PatientName;
        //病人性别
        public static string Sex;
        //病人生日
        public static string PatientDOB;
        //当前检查
        public static string AccessionNumber;
        //工作站IP
        public static string IPAddress;
        //当前检查状态：0：刚登记、1：分配医生、2：已报告
        public static int Status;

        public static Form MDIParend = null;

        //储存软件节点信息

        public static string SoftNodeID;
        public static string SoftNodeName;
        public static string RemoteSharePath;
        public static string LocalPath;

        public static string Param1;
        public static string Param2;
        public static string Param3;
        public static object Param4;


        /// <summary>
        /// Runs once, before the class is first used. If App.config is missing or lacks a node it
        /// reads, the exception surfaces as a TypeInitializationException, and every later use of
        /// the class fails the same way.
        /// </summary>
        static SysData()
        {
            ReadSoftNodeConfig();
        }

        //读入软件节点
        public static void ReadSoftNodeConfig()
        {
            XmlDocument xmldoc = new XmlDocument();
            string path = System.AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "App.config";
            xmldoc.Load(path);
            //得到配置文件的configuration节点
            XmlNode Node = xmldoc.SelectSingleNode("configuration");

            //得到SoftNode节点
            XmlNode SubNode = Node.SelectSingleNode("SoftNode");
            // If SoftNode or RemoteSharePath is absent, SelectSingleNode returns null and the cast
            // call throws. A missing attribute only yields an empty string.
            SoftNodeID = ((XmlElement)SubNode).GetAttribute("ID");
            SoftNodeName = ((XmlElement)SubNode).GetAttribute("Name");
            SubNode = Node.SelectSingleNode("RemoteSharePath");
            RemoteSharePath = ((XmlElement)SubNode).GetAttribute("RemoteServer");
            String strUserName = ((XmlElement)SubNode).GetAttribute("LoginUser");
            String strPassword = ((XmlElement)SubNode).GetAttribute("LoginPassword");
            // Only the path string is built here; the Image folder is not created.
            LocalPath = System.AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "Image\\";

            // The share directory is checked and created before net use has run, so this check
            // sees the share only if it is already reachable; a share that cannot be created yet
            // is left to net use, so the failure is swallowed.
            try
            {
                if (!System.IO.Directory.Exists(RemoteSharePath))
                {
                    System.IO.Directory.CreateDirectory(RemoteSharePath);
                }
            }
            catch
            { }


            System.Diagnostics.Process p = new System.Diagnostics.Process();
            try
            {
                p.StartInfo.FileName = "net.exe";

                // Produces: use "share" "password" /user:"name". QuoteArgument wraps each value so
                // spaces stay inside one argument.
                p.StartInfo.Arguments = "use " + QuoteArgument(SysData.RemoteSharePath) + " " + QuoteArgument(strPassword) + " /user:" + QuoteArgument(strUserName);

                p.StartInfo.UseShellExecute = false;

                p.StartInfo.RedirectStandardInput = true;

                p.StartInfo.RedirectStandardOutput = true;

                p.StartInfo.RedirectStandardError = true;

                p.StartInfo.CreateNoWindow = true;

                // The method neither waits for net.exe to exit nor reads its redirected output.
                // The share may not be connected yet when it returns. A failure to start is
                // swallowed.
                p.Start();
            }
            catch
            { }
            p.Dispose();
        }

        private static string QuoteArgument(string value)
        {
            // Strips embedded quotes and wraps the result in quotes. For example, a"b becomes
            // "ab", and null becomes a pair of empty quotes.
            return "\"" + (value ?? "").Replace("\"", "") + "\"";
        }


        public static int GetPatientAge()
        {
            int year, month, day;
            // PatientDOB must start with eight digits as yyyyMMdd. A shorter string throws
            // ArgumentOutOfRangeException, and a null one throws NullReferenceException.
            year = Convert.ToInt16(PatientDOB.Substring(0, 4));
            month = Convert.ToInt16(PatientDOB.Substring(4, 2));
            day = Convert.ToInt16(PatientDOB.Substring(6, 2));

            int age;
            age = DateTime.Now.Year - year;
            // Month*100+day turns a date into MMDD. With a birthday of 0615 and today 0614, the
            // comparison 614 < 615 takes one year off.
            if (DateTime.Now.Month * 100 + DateTime.Now.Day < month * 100 + day)
                age--;
            // A birth date in the future would give a negative age, so it is clamped to 0.
            return age < 0 ? 0 : age;
        }

        public static int GetPatientAge(DateTime CurrDay, DateTime Birthday)
        {
            int age;
            age = CurrDay.Year - Birthday.Year;
            // Same MMDD rule as the parameterless overload, but measured against CurrDay instead
            // of the clock.
            if (CurrDay.Month * 100 + CurrDay.Day < Birthday.Month * 100 + Birthday.Day)
                age--;
            return age < 0 ? 0 : age;
        }
        public static string GetTitle()
        {
            string strState = "";
            // A Status outside 0 to 2 leaves the state text empty in the title.
            if (SysData.Status == 0)
            {
                strState = "未开始";
            }
            else if (SysData.Status == 1)
            {
                strState = "进行中";
            }
            else if (SysData.Status == 2)
            {
                strState = "已完成";
            }
            return "当前病人信息：" + SysData.PatientID + " " + SysData.PatientName + " " + SysData.AccessionNumber + " " + "状态：" + strState + " 当前用户：" + SysData.UserCode;
        }
    }

    public enum Edit_Mode
    {
        EM_Add,
        EM_Modify,
        EM_View
    }
}
