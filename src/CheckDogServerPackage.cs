namespace SyvoLin {
    using Torvoza.NetDog.Authorization;
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Chooses between a local hardware key and a network key, then for network keys applies
    /// per-edition VIP, version and stored-value checks.
    /// </summary>
    public class CheckDogServerPackage {
        public static bool Check(short dogType, bool isVip, ProgramVersion programVersion, ref bool isHaveStoreValue) {
            // Only dogType 1 means a local key; every other value takes the network path.
            if (dogType == 1) {
                return CheckLocalDog();
            }
            return CheckNetDog(isVip, programVersion, ref isHaveStoreValue);
        }

        public static bool CheckLocalDog() {
            int num = SafeNet_NetDogPackage.IsLocalPosVersion();
            // Any nonzero status is a failure and is shown through the resource status text.
            if (num != 0) {
                ShowMessage(num);
                return false;
            }
            return true;
        }

        public static bool CheckNetDog(bool isVip, ProgramVersion programVersion, ref bool isHaveStoreValue) {
            int num;
            SafeNet_NetDogPackage package = new SafeNet_NetDogPackage();
            // ProgramVersion.None sets no FeatureID, so Login runs with the package's default
            // feature.
            if (programVersion == ProgramVersion.POS) {
                package.FeatureID = SafeNet_NetDogPackage.FeatureEnum.POS;
            } else {
                if (programVersion == ProgramVersion.FGS) {
                    package.FeatureID = SafeNet_NetDogPackage.FeatureEnum.FGS;
                } else {
                    if (programVersion == ProgramVersion.HT) {
                        package.FeatureID = SafeNet_NetDogPackage.FeatureEnum.HT;
                    }
                }
            }
            num = package.Login();
            if (num != 0) {
                ShowMessage(num);
                return false;
            }
            num = package.Check();
            if (num != 0) {
                ShowMessage(num);
                return false;
            }

            // A VIP POS needs a VIP key and fails outright; a non-VIP POS on a VIP key may
            // continue if the user answers Yes.
            if (programVersion == ProgramVersion.POS) {
                if (isVip) {
                    if (!package.IsVipVersion()) {
                        MessageBox.Show("加密狗不是VIP版本，请检查！", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }
                } else {
                    if (package.IsVipVersion() && (MessageBox.Show("当前加密狗是VIP版本，您登录的POS不是VIP版本，是否继续？", "", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.No)) {
                        return false;
                    }
                }
            } else {
                // FGS and HT keys must carry a "G" in the extension string, matched
                // case-insensitively.
                if (((programVersion == ProgramVersion.FGS) || (programVersion == ProgramVersion.HT)) && (package.ExtDogString.IndexOf("G", StringComparison.OrdinalIgnoreCase) == -1)) {
                    MessageBox.Show("加密狗版本不正确", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }

            // Logout is reached only on success; every earlier return leaves the key session
            // logged in.
            isHaveStoreValue = package.IsHaveStoredValue();
            package.Logout();
            return true;
        }

        private static void ShowMessage(int status) {
            MessageBox.Show(ResourceHelper.GetStatusDescription(status), "加密狗", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
    }
}
