using System;
using Microsoft.Win32;

namespace Sony.PELVOVAN.Utility.DRSU
{
    /// <summary>
    /// The class must as a singleton to uniform management reigi: "SYSTEM\\CurrentControlSet\\Control\\StorageDevicePolicies" "WriteProtect"
    /// </summary>
    public class UsbWriteProtectManage
    {
        public UsbWriteProtectManage()
        {
        }

        /// <summary>
        /// set the "WriteProtect" in reigi
        /// </summary>
        /// <param name="bEnabled"> true : open WriteProtect, false : close WriteProtect</param>
        /// <returns>false : set false,true : set true</returns>
        public bool SetStatus(bool bEnabled)
        {
            bool restult = false;
            RegistryKey hKey = null;
            try
            {
                // CreateSubKey opens the key for writing and creates it if absent. Without write
                // access to HKLM it throws, and the method returns false.
                hKey = Registry.LocalMachine.CreateSubKey("SYSTEM\\CurrentControlSet\\Control\\StorageDevicePolicies");
                if (null != hKey)
                {
                    if (bEnabled)
                    {
                        // An int is stored as REG_DWORD; 1 turns write protection on.
                        hKey.SetValue("WriteProtect", 1);
                    }
                    else
                    {
                        hKey.SetValue("WriteProtect", 0);
                    }
                    // Only reached when the write did not throw.
                    restult = true;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
            // Closed outside the try so the handle is released on both success and failure.
            if (null != hKey)
            {
                hKey.Close();
            }

            return restult;
        }

        /// <summary>
        /// get the current status of the "WriteProtect"
        /// </summary>
        /// <param name="bEnabled">true : open WriteProtect, false : close WriteProtect</param>
        /// <returns>false : get false,true : get true</returns>
        public bool GetCurrentStatus(out bool bEnabled)
        {
            bEnabled = false;
            RegistryKey hKey = null;
            bool restult = true;

            try
            {
                hKey = Registry.LocalMachine.OpenSubKey("SYSTEM\\CurrentControlSet\\Control\\StorageDevicePolicies");

                // A missing key is not an error: the result stays true and bEnabled stays false.
                if (null != hKey)
                {
                    // A missing value yields the default 0, meaning off. A value stored as
                    // something other than a DWORD makes the cast throw, which reports failure
                    // with bEnabled false.
                    int value = (int)hKey.GetValue("WriteProtect", 0);
                    // Any nonzero value counts as enabled, not just the 1 that SetStatus writes.
                    if (0 != value)
                    {
                        bEnabled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                restult = false;
            }
            if (null != hKey)
            {
                hKey.Close();
            }

            return restult;
        }
    }
}
