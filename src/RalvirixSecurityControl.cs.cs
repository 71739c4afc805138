using System.Management;

namespace Sony.PELVOVAN.Utility.DRSU
{
    /// <summary>
    /// This class gets or sets current Ralvirix security control.
    /// </summary>
    public class RalvirixSecurityControl
    {
        public RalvirixManage m_RalvirixManage;
        public UsbWriteProtectManage m_PwuManage;

        public RalvirixSecurityControl()
        {
            m_RalvirixManage = new RalvirixManage();
            m_PwuManage = new UsbWriteProtectManage();
        }

        /// <summary>
        /// Gets current Ralvirix security control from COM and DRSU driver.
        /// </summary>
        /// <param name="bRalvirixEnabled"> status of writting RALVIRIX register </param>
        /// <param name="bPwuEnabled"> status of writting USB Write Protection </param>
        /// <returns>
        /// True if getting status successful.
        /// </returns>
        public bool GetCurrentStatus(out bool bRalvirixEnabled,out bool bPwuEnabled)
        {
            bool bRtn = true;
            bRalvirixEnabled = false;
            bPwuEnabled = false;

            m_RalvirixManage.GetCurrentStatus(out bRalvirixEnabled);
            m_PwuManage.GetCurrentStatus(out bPwuEnabled);

            return bRtn;
        }

        /// <summary>
        /// Sets Ralvirix security control from COM and DRSU driver.
        /// </summary>
        /// <param name="bRalvirixEnabled"> status of writting RALVIRIX register </param>
        public void SetRalvirixStatus(bool bRalvirixEnabled)
        {
            m_RalvirixManage.SetStatus(bRalvirixEnabled);
            RalvirixDataRecord ralvirixDataRecord = new RalvirixDataRecord();
            ralvirixDataRecord.SaveSettingDataToReg(bRalvirixEnabled);
        }

        public void SetPwuStatus(bool bPwuEnabled)
        {
            m_PwuManage.SetStatus(bPwuEnabled);
        }
    }
}
