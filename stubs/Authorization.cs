// Stand-in for the maker's Torvoza.Authorization.Interface and Torvoza.Authorization.Wrap library
// (the client of the online authorization server), which can't be had here. The stand-in server
// has approved no application, so every request is refused; nothing makes it pass.
namespace Torvoza.Authorization.Interface {
    public enum ApplyStatus {
        NotInfo,
        Pass,
        Refused
    }

    public enum FeatureEnum {
        POS,
        FGS,
        HT,
        None
    }

    public enum VersionEnum {
        Standard,
        VIP
    }

    public enum ExtVersionEnum {
        None
    }

    public class ClientInfo {
        private int _FeatureID;
        public int FeatureID { get { return _FeatureID; } set { _FeatureID = value; } }
        private string _ItemID;
        public string ItemID { get { return _ItemID; } set { _ItemID = value; } }
        private string _ItemName;
        public string ItemName { get { return _ItemName; } set { _ItemName = value; } }
        private string _ApplyUserNo;
        public string ApplyUserNo { get { return _ApplyUserNo; } set { _ApplyUserNo = value; } }
        private string _ApplyUserName;
        public string ApplyUserName { get { return _ApplyUserName; } set { _ApplyUserName = value; } }
    }

    public class LoginInfo {
        private string _PcID;
        public string PcID { get { return _PcID; } set { _PcID = value; } }
        private string _ProcessID;
        public string ProcessID { get { return _ProcessID; } set { _ProcessID = value; } }
        private FeatureEnum _FeatureID;
        public FeatureEnum FeatureID { get { return _FeatureID; } set { _FeatureID = value; } }
        private VersionEnum _VersionID;
        public VersionEnum VersionID { get { return _VersionID; } set { _VersionID = value; } }
        private ExtVersionEnum _ExtVersionID;
        public ExtVersionEnum ExtVersionID { get { return _ExtVersionID; } set { _ExtVersionID = value; } }
        private string _UserNo;
        public string UserNo { get { return _UserNo; } set { _UserNo = value; } }
        private string _UserName;
        public string UserName { get { return _UserName; } set { _UserName = value; } }
    }
}

namespace Torvoza.Authorization.Wrap {
    using Torvoza.Authorization.Interface;
    using System;

    public class Validate {
        public const int Refused = 1;

        private string _ServiceURL;
        public string ServiceURL {
            get { return _ServiceURL; }
            set { _ServiceURL = value; }
        }

        /// <summary>
        /// Only a well-formed absolute URL builds the service; a missing or empty one fails.
        /// </summary>
        public bool InstanceService() {
            Uri service;
            return Uri.TryCreate(ServiceURL, UriKind.Absolute, out service);
        }

        public ClientInfo BuildClientInfo() {
            return new ClientInfo();
        }

        public LoginInfo BuildLoginInfo() {
            LoginInfo loginInfo = new LoginInfo();
            loginInfo.PcID = GetPcID();
            return loginInfo;
        }

        public string GetPcID() {
            return Environment.MachineName;
        }

        public ApplyStatus GetApplyStatus(ClientInfo clientInfo) {
            return ApplyStatus.Refused;
        }

        /// <summary>
        /// Nothing is submitted here, so the form's answer is NotInfo.
        /// </summary>
        public ApplyStatus ShowApplyForm(ClientInfo clientInfo) {
            return ApplyStatus.NotInfo;
        }

        public int Login(ref LoginInfo loginInfo) {
            return Refused;
        }

        public int Check(LoginInfo loginInfo) {
            return Refused;
        }

        public int Logout(LoginInfo loginInfo) {
            return Refused;
        }

        public int GetExtVersionString(ref string extVersion) {
            return Refused;
        }

        public string GetResourceString(string key) {
            if (key == "MSG_APPLY") {
                return "授权申请未通过审核，请联系管理员！";
            }
            return "未找到资源：" + key;
        }

        public string GetStatusDescription(int status) {
            if (status == Refused) {
                return "授权服务器拒绝了请求";
            }
            return "授权服务错误，状态码：" + status;
        }
    }
}
