namespace SyvoLin.Tests {
    using Torvoza.Authorization.Interface;
    using Torvoza.Authorization.Wrap;
    using Torvoza.NetDog.Authorization;
    using System;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;
    using Xunit;

    public class LicenceCheckTests {
        /// <summary>
        /// Each logging test deletes this file first, so its Contains check sees only what that
        /// call wrote. File.Delete does not throw when the file is absent.
        /// </summary>
        private static readonly string LogPath = Path.Combine(Application.StartupPath, "CheckDogServerWrapLog.txt");

        /// <summary>
        /// Runs the action, closes the message box it opens and returns its caption and text.
        /// </summary>
        private static string[] Shown(Action action) {
            string[] shown = null;
            // A Windows Forms timer ticks on the message loop, so it fires while the action's
            // modal message box is open and the action has not yet returned.
            Timer timer = new Timer();
            timer.Interval = 200;
            timer.Tick += delegate {
                foreach (Form form in Application.OpenForms) {
                    // If the open form has no private msgbox_text field, GetField gives null and
                    // the tick throws.
                    FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    shown = new string[] { form.Text, (string)text.GetValue(form) };
                    // Only the first open form is read and closed. If no box opens, the result
                    // stays null.
                    form.Close();
                    break;
                }
            };
            timer.Start();
            action();
            timer.Stop();
            return shown;
        }

        [Fact]
        public void LocalKeyCheckShowsTheKeyStatus() {
            bool isHaveStoreValue = true;
            bool passed = true;
            string[] shown = Shown(() => passed = CheckDogServerPackage.Check(1, false, ProgramVersion.POS, ref isHaveStoreValue));
            Assert.False(passed);
            Assert.Equal(new string[] { "加密狗", ResourceHelper.GetStatusDescription(SafeNet_NetDogPackage.IsLocalPosVersion()) }, shown);
        }

        [Fact]
        public void NetworkKeyCheckShowsTheLoginStatus() {
            bool isHaveStoreValue = true;
            bool passed = true;
            string[] shown = Shown(() => passed = CheckDogServerPackage.Check(2, true, ProgramVersion.FGS, ref isHaveStoreValue));
            Assert.False(passed);
            Assert.True(isHaveStoreValue);
            Assert.Equal(new string[] { "加密狗", ResourceHelper.GetStatusDescription(new SafeNet_NetDogPackage().Login()) }, shown);
        }

        [Fact]
        public void OnlineAuthorizationShowsTheApplyMessageAndLogsIt() {
            File.Delete(LogPath);
            bool passed = true;
            string[] shown = Shown(() => passed = CheckDogServerWrap.Instance.Login(FeatureEnum.POS, VersionEnum.Standard, ExtVersionEnum.None, "1", "user"));
            Assert.False(passed);
            Assert.Equal(new string[] { "提示", CheckDogServerWrap.Instance.WrapValidate.GetResourceString("MSG_APPLY") }, shown);
            Assert.Contains("Apply: Refused", File.ReadAllText(LogPath));
        }

        [Fact]
        public void ExtVersionStringIsLoggedUnderItsOwnName() {
            File.Delete(LogPath);
            Assert.Equal("", CheckDogServerWrap.Instance.GetExtVersionString());
            Assert.Contains("GetExtVersionString: " + Validate.Refused, File.ReadAllText(LogPath));
        }

        [Fact]
        public void StartTakesTheOnlineAuthorizationWhenAServiceIsSet() {
            // A null argument list fits only a parameterless entry point. A Main taking string[]
            // would make Invoke throw.
            string[] shown = Shown(() => typeof(CheckDogServerPackage).Assembly.EntryPoint.Invoke(null, null));
            Assert.Equal(new string[] { "提示", CheckDogServerWrap.Instance.WrapValidate.GetResourceString("MSG_APPLY") }, shown);
        }
    }
}
