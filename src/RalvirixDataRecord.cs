using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace Sony.PELVOVAN.Utility.DRSU
{
    /// <summary>
    /// This class used to save the record file of the Setting Application
    /// </summary>
    public class RalvirixDataRecord
    {
        public const string RALVIRIX_XML_FILE_NAME = "Data Restriction Config.xml";
        public const string RALVIRIX_FILE_FOLDER_NAME = "Peripheral Device & Storage Media Restriction Setting Utility";
        public const string RALVIRIX_SONY_CORP_FOLDER_NAME = "Sony Corporation";
        public RalvirixRegistryEdit m_ralvirixRegEdit;

        public RalvirixDataRecord()
        {
            m_ralvirixRegEdit = new RalvirixRegistryEdit();
        }
        /// <summary>
        /// Save current application settings in registry.
        /// </summary>
        /// <returns>
        /// True if save current applicaiton settings in registry successfully.
        /// </returns>
        public bool SaveSettingDataToReg(bool bRalvirixSecurityEnabled)
        {
            bool bRtn = false;
            if (m_ralvirixRegEdit.SaveSettingData(bRalvirixSecurityEnabled))
            {
                bRtn = true;
            }
            return bRtn;
        }
        /// <summary>
        /// Get Richo configurat File path from System call
        /// </summary>
        /// <param name="strFilePath">The File path that gotten from System call</param>
        /// <returns>
        /// True for getting Richo configurat File path successfully from System call
        /// </returns>
        public bool GetFilePathBySystem(out string strFilePath)
        {
            strFilePath = "";
            bool bRtn = false;

            string strWindowsAppPath = null;
            try
            {
                strWindowsAppPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

                strFilePath = strWindowsAppPath + "\\" +

                RalvirixDataRecord.RALVIRIX_SONY_CORP_FOLDER_NAME + "\\" +

                RalvirixDataRecord.RALVIRIX_FILE_FOLDER_NAME + "\\" +

                RalvirixDataRecord.RALVIRIX_XML_FILE_NAME;

                bRtn = true;
            }
            catch
            {
                // NOTHING
            }

            return bRtn;
        }
        /// <summary>
        /// Get Richo configurat File path from Registry
        /// </summary>
        /// <param name="strFilePath">The File path that gotten from Registry</param>
        /// <returns>
        /// True for getting Richo configurat File path successfully from Registry
        /// </returns>
        public bool GetFilePath(out string strFilePath)
        {
            strFilePath = "";
            bool bRtn = false;
            RegistryKey regKey = null;
            try
            {
                regKey =
                Registry.LocalMachine.CreateSubKey("Software" + "\\" +

                                                    RalvirixDataRecord.RALVIRIX_SONY_CORP_FOLDER_NAME
                                                    + "\\"
                                                    + RalvirixDataRecord.RALVIRIX_FILE_FOLDER_NAME);
                strFilePath = (string)regKey.GetValue("FilePath");
                strFilePath = strFilePath.Remove(0, 1);
                strFilePath = strFilePath.Remove(strFilePath.Length - 1, 1);

                if (strFilePath != null)
                {
                    bRtn = true;
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }

            if (regKey != null)
            {
                regKey.Close();
            }

            return bRtn;
        }
    }
}
