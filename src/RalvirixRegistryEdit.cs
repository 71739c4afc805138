using System;
using Microsoft.Win32;

namespace Sony.PELVOVAN.Utility.DRSU
{
    /// <summary>
    /// this class can update the current application settings in registry when the Ralvirix device
    /// is plugged in or out..
    /// </summary>
    public class RalvirixRegistryEdit
    {
        /// <summary>
        /// The constructor
        /// </summary>
        public RalvirixRegistryEdit()
        {
            // Nothing
        }

        /// <summary>
        /// Save current application settings in registry.This method is called immediategly after entering the
        /// Setting Application,no matter the update is succeesful or fails.This can take care of the situation
        /// if updating in registry fails, the setting may still be saved in .xml file.
        /// </summary>
        public bool SaveSettingData(bool bRalvirixSecurityEnabled)
        {
            bool bRtn = false;

            RegistryKey regKey = null;
            try
            {
                regKey =
                Registry.LocalMachine.CreateSubKey("Software" + "\\" +
                                                    RalvirixDataRecord.RALVIRIX_SONY_CORP_FOLDER_NAME + "\\" +
                                                    RalvirixDataRecord.RALVIRIX_FILE_FOLDER_NAME);

                if (bRalvirixSecurityEnabled)
                {
                    regKey.SetValue("SavedStatus", 1);// 1 : is ON
                }
                else
                {
                    regKey.SetValue("SavedStatus", 0);// 0 : is OFF
                }

                bRtn = true;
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
