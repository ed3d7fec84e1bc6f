namespace SyvoLin {
    using Torvoza.Authorization.Interface;
    using System;
    using System.Configuration;
    using System.Windows.Forms;

    /// <summary>
    /// None marks a client with no product edition; CheckNetDog then sets no feature.
    /// </summary>
    public enum ProgramVersion {
        POS,
        FGS,
        HT,
        None
    }

    static class Program {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main() {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            ProgramVersion programVersion = (ProgramVersion)Enum.Parse(typeof(ProgramVersion), ConfigurationManager.AppSettings["ProgramVersion"]);
            bool isVip = bool.Parse(ConfigurationManager.AppSettings["IsVip"]);
            short dogType = short.Parse(ConfigurationManager.AppSettings["DogType"]);
            // A refused check ends the program: the rest of the point-of-sale program is not part
            // of this code.
            if (CheckDogServerWrap.Instance != null) {
                FeatureEnum featureEnum = (FeatureEnum)Enum.Parse(typeof(FeatureEnum), programVersion.ToString());
                CheckDogServerWrap.Instance.Login(featureEnum, isVip ? VersionEnum.VIP : VersionEnum.Standard, ExtVersionEnum.None, Environment.UserName, Environment.UserName);
            } else {
                bool isHaveStoreValue = false;
                CheckDogServerPackage.Check(dogType, isVip, programVersion, ref isHaveStoreValue);
            }
        }
    }
}
