namespace SyvoLin {
    using Torvoza.Authorization.Interface;
    using Torvoza.Authorization.Wrap;
    using System;
    using System.Configuration;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;

    /// <summary>
    /// Wraps the online authorization service: apply, login, check and logout, each step logged to
    /// a text file.
    /// </summary>
    public class CheckDogServerWrap {
        private Validate wrapValidate;
		private static CheckDogServerWrap _CheckDogServerWrap = null ;
		private LoginInfo loginInfo = null;

        private string _CustomerID;
        public string CustomerID {
            get { return _CustomerID; }
            set { _CustomerID = value; }
        }

        private string _CustomerAbbrev;
        public string CustomerAbbrev {
            get { return _CustomerAbbrev; }
            set { _CustomerAbbrev = value; }
        }

        public Validate WrapValidate {
            get { return wrapValidate; }
        }

        /// <summary>
        /// Reads ServiceURL from app settings; a missing key leaves the URL null before the service
        /// is built.
        /// </summary>
        public bool InstanceService() {
            wrapValidate = new Validate();
            wrapValidate.ServiceURL = ConfigurationManager.AppSettings["ServiceURL"];
            bool result = wrapValidate.InstanceService();
            return result;
        }

        private ClientInfo GetClientInfo(string userNo, string userName, FeatureEnum featureEnum) {
            ClientInfo clientInfo = wrapValidate.BuildClientInfo();
            clientInfo.FeatureID = (int)featureEnum;
            clientInfo.ItemID = CustomerID;
            clientInfo.ItemName = CustomerAbbrev;
            clientInfo.ApplyUserNo = userNo;
            clientInfo.ApplyUserName = userName;
            return clientInfo;
        }

        /// <summary>
        /// NotInfo opens the apply form so the user can submit an application; the form's result is
        /// returned.
        /// </summary>
        public ApplyStatus Apply(string userNo, string userName, FeatureEnum featureEnum) {
            ClientInfo clientInfo = GetClientInfo(userNo, userName, featureEnum);
            ApplyStatus applyStatus = wrapValidate.GetApplyStatus(clientInfo);
            if (applyStatus == ApplyStatus.NotInfo) {
                applyStatus = wrapValidate.ShowApplyForm(clientInfo);
            }

            WriteTextLog("Apply: " + applyStatus.ToString());
            return applyStatus;
        }

        public Boolean Login(FeatureEnum featureEnum, VersionEnum versionEnum, ExtVersionEnum extVersionEnum, string userNo, string userName) {
            ApplyStatus applyStatus = Apply(userNo, userName, featureEnum);

            // NotInfo after the form means nothing was submitted, so return without a message.
            if (applyStatus == ApplyStatus.NotInfo) {
                return false;
            }

            if (applyStatus != ApplyStatus.Pass) {
                MessageBox.Show(wrapValidate.GetResourceString("MSG_APPLY"), "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }

            // Reflection tests whether the loaded Validate has BuildLoginInfo; if not, the
            // previous LoginInfo is reused and only PcID is refreshed.
            MethodInfo mi = wrapValidate.GetType().GetMethod("BuildLoginInfo");
            if (mi != null) {
                loginInfo = wrapValidate.BuildLoginInfo();
            } else {
                if (loginInfo == null)
                    loginInfo = new LoginInfo();
                loginInfo.PcID = wrapValidate.GetPcID();
            }
            // A new GUID per login gives each process its own session ID.
            loginInfo.ProcessID = System.Guid.NewGuid().ToString();
            loginInfo.FeatureID = featureEnum;
            // FGS logins leave VersionID and ExtVersionID at their previous or default values.
            if (featureEnum != FeatureEnum.FGS) {
                loginInfo.VersionID = versionEnum;
                loginInfo.ExtVersionID = extVersionEnum;
            }

            loginInfo.UserNo = userNo;
            loginInfo.UserName = userName;

            int loginStatus = wrapValidate.Login(ref loginInfo);
            WriteTextLog("LoginStatus: " + loginStatus.ToString());

            WriteTextLog("ProcessID:" + loginInfo.ProcessID + "\t FeatureID:" + loginInfo.FeatureID.ToString() + "\t VersionID:" + loginInfo.VersionID.ToString() + "\t ExtVersionID:" + loginInfo.ExtVersionID.ToString() + "\t PcID:" + loginInfo.PcID + "\t UserNo:" + loginInfo.UserNo + "\t UserName:" + loginInfo.UserName);
            
            if (loginStatus != 0) {
                MessageBox.Show(wrapValidate.GetStatusDescription(loginStatus), "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);                
                return false;
            }
            return true;
        }

        /// <summary>
        /// Check and Logout use the LoginInfo from the last Login; before any login it is null.
        /// </summary>
        public int Check() {
            int status = wrapValidate.Check(loginInfo);
            WriteTextLog("Check: " + status.ToString());
            return status;
        }

        public void Logout() {
            int status = wrapValidate.Logout(loginInfo);
            WriteTextLog("Logout: " + status.ToString());
        }

        public String GetExtVersionString() {
            String s = "";
            int status = wrapValidate.GetExtVersionString(ref s);
            WriteTextLog("GetExtVersionString: " + status.ToString());
            return s;
        }

        /// <summary>
        /// Failures while writing the log are swallowed so logging never interrupts a check.
        /// </summary>
        public static void WriteTextLog(string writeText) {
            try {
                String filePath = Application.StartupPath + @"\CheckDogServerWrapLog.txt";
                StreamWriter sw = File.AppendText(filePath);
                sw.WriteLine();
                sw.WriteLine("\n" + writeText + "\t" + DateTime.Now.ToString() + "\n");
                sw.WriteLine();
                sw.Close();
            } catch { }
        }

		/// <summary>
		/// Lazily created; if InstanceService fails, null is returned and the next access tries
		/// again.
		/// </summary>
		public static CheckDogServerWrap Instance
		{
			get
			{
				if(_CheckDogServerWrap == null)
				{
					_CheckDogServerWrap = new CheckDogServerWrap();
                    bool success = _CheckDogServerWrap.InstanceService();
					if(!success)
					{
						_CheckDogServerWrap = null;
					}
				}

				return _CheckDogServerWrap; 
			}
			set
			{
				_CheckDogServerWrap = value ; 
			}
		}

    }
}
