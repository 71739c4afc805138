/*
 * Writes a user's password string as a named value under a fixed HKLM key. It returns true only if
 * the key opened and the write did not throw.
 */
using System;
using Microsoft.Win32;
using System.Windows.Forms;

namespace Sony.PELVOVAN.Utility.DRSU
{
	/// <summary>
	/// PasswordRegEdit.
	/// </summary>
	public class PasswordRegEdit
	{
		public PasswordRegEdit()
		{		
		}
		public bool SaveUserPsw(string strUserName, string strUserPsw)
		{
			bool bRet = false;
			RegistryKey regSub = null;
			
			try
			{
				// Opens the key or creates it. An exception, such as missing rights, is printed to
				// the console and the method returns false.
				regSub = Registry.LocalMachine.CreateSubKey(@"Software\Sony Corporation\Peripheral Device & Storage Media Restriction Setting Utility");
				if(null != regSub)
				{
					regSub.SetValue(strUserName, strUserPsw);

					bRet = true;
				}

			}
			catch (Exception exp)
			{
				Console.WriteLine(exp.ToString());
			}

			// The key is closed whether or not the write succeeded.
			if(null != regSub)
			{
				regSub.Close();
			}
			return bRet;
		}
	}
}
