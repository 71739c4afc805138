using System;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;

namespace Sony.PELVOVAN.Utility.DRSU
{
    /// <summary>
    /// This class keeps the password of the Setting Application in registry, encrypted with the
    /// stored GUID or, while there is none, with the default key.
    /// </summary>
    public class PasswordControl
    {
        private const string PSW_VALUE_NAME = "SetPsw";
        private const string GUID_VALUE_NAME = "PswGuid";
        private const string UNLOCK_CODE_VALUE_NAME = "UnlockCode";
        private const int PSW_MIN_LENGTH = 8;
        private const int PSW_MAX_LENGTH = 16;

        /// <summary>
        /// The key used to encrypt the password until SetGuidData has stored a GUID
        /// </summary>
        private const string DEFAULT_KEY = "Ralvirix Security Default Password Key";

        private const string REG_KEY_PATH = "Software" + "\\" +
                                            RalvirixDataRecord.RALVIRIX_SONY_CORP_FOLDER_NAME + "\\" +
                                            RalvirixDataRecord.RALVIRIX_FILE_FOLDER_NAME;

        private PasswordRegEdit m_pswRegEdit = new PasswordRegEdit();

        public PasswordControl()
        {
        }

        /// <summary>
        /// Get whether a password is stored and whether it is the default password.
        /// </summary>
        public void GetCurrentUserPswState(out bool bPswExist, out bool bPswMatch)
        {
            bPswExist = (null != GetRegValue(PSW_VALUE_NAME));
            bPswMatch = IsInputDefaultPswCorrect(PasswordSetForm.DEFAULT_PSW);
        }

        /// <summary>
        /// Get whether the default key still encrypts and decrypts the password, that is, no GUID is stored.
        /// </summary>
        public void GetDefaultPswUsedStatus(out bool bIsPswEncrptDefaultUsed, out bool bIsPswDefaultDecrptUsed)
        {
            bIsPswEncrptDefaultUsed = (null == GetRegValue(GUID_VALUE_NAME));
            bIsPswDefaultDecrptUsed = bIsPswEncrptDefaultUsed;
        }

        /// <summary>
        /// Store a new GUID when there is none and encrypt the stored password again with it.
        /// </summary>
        public void SetGuidData()
        {
            if (null != GetRegValue(GUID_VALUE_NAME))
            {
                return;
            }

            string strPsw = GetCurrentUserPsw();
            if (m_pswRegEdit.SaveUserPsw(GUID_VALUE_NAME, Guid.NewGuid().ToString()) && (null != strPsw))
            {
                SetCurrentUserPsw(strPsw);
            }
        }

        public bool IsInputDefaultPswCorrect(string strDefaultPsw)
        {
            string strPsw = GetCurrentUserPsw();
            return (null != strPsw) && (strPsw == strDefaultPsw);
        }

        public bool CheckCurrentUserPassword(string strInputPsw, out bool bIsRightPsw)
        {
            string strPsw = GetCurrentUserPsw();
            bIsRightPsw = (null != strPsw) && (strPsw == strInputPsw);
            return bIsRightPsw;
        }

        /// <summary>
        /// The password rule: 8 to 16 characters, ASCII letters and digits only.
        /// </summary>
        public bool CheckInputPswAccordToPswRule(string strInputPsw, out bool bResult)
        {
            bResult = (null != strInputPsw) &&
                      (strInputPsw.Length >= PSW_MIN_LENGTH) &&
                      (strInputPsw.Length <= PSW_MAX_LENGTH);

            for (int i = 0; bResult && i < strInputPsw.Length; i++)
            {
                char ch = strInputPsw[i];
                bResult = (ch >= 'a' && ch <= 'z') || (ch >= 'A' && ch <= 'Z') || (ch >= '0' && ch <= '9');
            }
            return bResult;
        }

        public bool SetCurrentUserPsw(string strPsw)
        {
            string strEncrypted = null;
            try
            {
                using (Aes aes = CreateCipher())
                {
                    aes.GenerateIV();
                    byte[] plain = Encoding.UTF8.GetBytes(strPsw);
                    byte[] cipher = aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
                    byte[] data = new byte[aes.IV.Length + cipher.Length];
                    aes.IV.CopyTo(data, 0);
                    cipher.CopyTo(data, aes.IV.Length);
                    strEncrypted = Convert.ToBase64String(data);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                return false;
            }
            return m_pswRegEdit.SaveUserPsw(PSW_VALUE_NAME, strEncrypted);
        }

        /// <summary>
        /// Check the input against the unlock code that the administrator stored in registry.
        /// </summary>
        public bool IsUnlockCodeCorrect(string strInput)
        {
            string strUnlockCode = GetRegValue(UNLOCK_CODE_VALUE_NAME);
            return !string.IsNullOrEmpty(strInput) && (strInput == strUnlockCode);
        }

        /// <summary>
        /// Store the default password with the default key, so that the next start creates a new password.
        /// </summary>
        public void ResetCurUserDefaultPsw()
        {
            RegistryKey regKey = null;
            try
            {
                regKey = Registry.LocalMachine.OpenSubKey(REG_KEY_PATH, true);
                if (null != regKey)
                {
                    regKey.DeleteValue(GUID_VALUE_NAME, false);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
            if (null != regKey)
            {
                regKey.Close();
            }
            SetCurrentUserPsw(PasswordSetForm.DEFAULT_PSW);
        }

        /// <summary>
        /// Decrypt the stored password; null when none is stored or it cannot be read.
        /// </summary>
        private string GetCurrentUserPsw()
        {
            string strEncrypted = GetRegValue(PSW_VALUE_NAME);
            if (null == strEncrypted)
            {
                return null;
            }

            try
            {
                byte[] data = Convert.FromBase64String(strEncrypted);
                using (Aes aes = CreateCipher())
                {
                    byte[] iv = new byte[aes.BlockSize / 8];
                    Array.Copy(data, iv, iv.Length);
                    aes.IV = iv;
                    byte[] plain = aes.CreateDecryptor().TransformFinalBlock(data, iv.Length, data.Length - iv.Length);
                    return Encoding.UTF8.GetString(plain);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                return null;
            }
        }

        private Aes CreateCipher()
        {
            string strKey = GetRegValue(GUID_VALUE_NAME);
            if (null == strKey)
            {
                strKey = DEFAULT_KEY;
            }
            Aes aes = Aes.Create();
            using (SHA256 sha = SHA256.Create())
            {
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(strKey));
            }
            return aes;
        }

        private string GetRegValue(string strName)
        {
            string strValue = null;
            RegistryKey regKey = null;
            try
            {
                regKey = Registry.LocalMachine.OpenSubKey(REG_KEY_PATH);
                if (null != regKey)
                {
                    strValue = regKey.GetValue(strName) as string;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
            if (null != regKey)
            {
                regKey.Close();
            }
            return strValue;
        }
    }
}
