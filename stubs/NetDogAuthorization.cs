// Stand-in for the maker's Torvoza.NetDog.Authorization library (the SafeNet hardware key, local
// or on a network key server), which can't be had here. This machine has no key and no key
// server, so every check refuses; nothing makes it pass.
namespace Torvoza.NetDog.Authorization {
    public class SafeNet_NetDogPackage {
        public enum FeatureEnum {
            POS,
            FGS,
            HT
        }

        public const int NoLocalDog = 1;
        public const int NoNetDogServer = 2;
        public const int NotLoggedIn = 3;

        private FeatureEnum _FeatureID;
        public FeatureEnum FeatureID {
            get { return _FeatureID; }
            set { _FeatureID = value; }
        }

        public string ExtDogString {
            get { return ""; }
        }

        public static int IsLocalPosVersion() {
            return NoLocalDog;
        }

        public int Login() {
            return NoNetDogServer;
        }

        public int Check() {
            return NotLoggedIn;
        }

        public bool IsVipVersion() {
            return false;
        }

        public bool IsHaveStoredValue() {
            return false;
        }

        public void Logout() {
        }
    }

    public static class ResourceHelper {
        public static string GetStatusDescription(int status) {
            switch (status) {
                case SafeNet_NetDogPackage.NoLocalDog:
                    return "未找到本地加密狗";
                case SafeNet_NetDogPackage.NoNetDogServer:
                    return "未找到网络加密狗服务器";
                case SafeNet_NetDogPackage.NotLoggedIn:
                    return "未登录网络加密狗";
                default:
                    return "加密狗错误，状态码：" + status;
            }
        }
    }
}
