namespace SyvoLin {
    using System;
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
        }
    }
}
