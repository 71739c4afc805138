using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO;

namespace Sony.PELVOVAN.Utility.DRSU
{
    /// <summary>
    /// This class controls the operation of the writing RalvirixDll.dll
    /// </summary>
    public class RalvirixManage
    {
        #region Constant

        /// <summary>
        /// Note: the const value must be used for other class, because it will be used in checking whether
        /// the DLL control is succeeful. The value must be same with that in RalvirixDll.dll.
        /// </summary>
        public const int TRUE = 1;

        /// <summary>
        /// The file is used to control the operation of DLL file
        /// </summary>
        public const string RALVIRIX_FILE_NAME = @"RalvirixDll.dll";
        #endregion

        #region General Methods
        [DllImport(RALVIRIX_FILE_NAME)]
        private static extern int SetRalvirixStatus(bool bEnabled);

        [DllImport(RALVIRIX_FILE_NAME)]
        private static extern int GetRalvirixStatus(ref bool bEnabled);

        #region Constructor
        /// <summary>
        /// The constructor
        /// </summary>
        public RalvirixManage()
        {

        }
        #endregion

        /// <summary>
        /// This method is used to check whether the SUD driver is stared or stopped.
        /// </summary>
        /// <param name="bEnabled">The current status</param>
        /// <returns>
        /// False if exception occurring
        /// </returns>
        public bool GetCurrentStatus(out bool bEnabled)
        {
            bool bRtn = false;
            bEnabled = false;

            try
            {
                if (TRUE == GetRalvirixStatus(ref bEnabled))
                {
                    bRtn = true;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("fail in calling sud to get machine info " + ex.ToString());
            }
            return bRtn;
        }

        /// <summary>
        /// This method is used to stop or restart SUD driver.
        /// </summary>
        /// <param name="bEnabled">The result to control the operation of ISUD driver</param>
        public bool SetStatus(bool bEnabled)
        {
            bool bRtn = false;

            try
            {
                FileInfo fileInfo = new FileInfo(Application.StartupPath + "\\" + RALVIRIX_FILE_NAME);
                if (fileInfo.Exists)
                {
                    if (TRUE == SetRalvirixStatus(bEnabled))
                    {
                        bRtn = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("fail in calling sud to set machine info " + ex.ToString());
            }
            return bRtn;
        }

        #endregion
    }
}
