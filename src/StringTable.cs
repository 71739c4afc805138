using System;
using System.Resources;
using System.Windows.Forms;

namespace Sony.PELVOVAN.Utility.DRSU
{
    /// <summary>
    /// The class for load the ssd.non.restore.setting.exe's string resource
    /// </summary>
    public class StringTable
    {
        /// <summary>
        /// fail set verify password infomation
        /// </summary>
        public static string FAIL_SAVE_PSW = "";

        /// <summary>
        /// error passsword infomation
        /// </summary>
        public static string ERROR_PSW = "";

        /// <summary>
        /// error three times the same password then close the window of ssd.non.restore.setting.exe
        /// </summary>
        public static string ERROR_PSW_THREE_TIMES = "";

        /// <summary>
        /// need input the same password twice
        /// </summary>
        public static string NEED_INPUT_SAME_PSW = "";

        /// <summary>
        /// success set  verify password
        /// </summary>
        public static string SUCCEED_SAVE_PSW = "";

        /// <summary>
        /// input correct password then close window of ssd.non.restore.setting.exe
        /// </summary>
        public static string SUCCESS_UNLOCK = "";

        /// <summary>
        /// PSW cannot be same with last unregister PSW
        /// </summary>
        public static string PSW_REPEATED_TO_OLD = "";

        /// <summary>
        /// PSW wrong rule
        /// </summary>
        public static string PSW_WRONG_RULE = "";

        /// <summary>
        /// when re-construct done,the promotion
        /// </summary>
        public static string RESTART_PROMOTION = "";

        /// <summary>
        /// The Caption of the form
        /// </summary>
        public static string RESTART_FORM_TITLE = "";

        /// <summary>
        /// The label for the restart abort promotion
        /// </summary>
        public static string RESTART_ABORT_PROMOTION = "";

        /// <summary>
        /// Code name inf
        /// </summary>
        public static string LABLE_UTIL_SET_INFO_SP1 = "";

        /// <summary>
        /// Code name inf for another
        /// </summary>
        public static string LABLE_UTIL_SET_INFO_SP2 = "";

        /// <summary>
        /// Code name inf for another
        /// </summary>
        public static string LABLE_UTIL_SET_INFO_ASAMA = "";

        /// <summary>
        /// settings caption field
        /// </summary>
        public static string GROUPBOX_RALVIRIX_TEXT_SP1 = "";

        /// <summary>
        /// settings caption field for another
        /// </summary>
        public static string GROUPBOX_RALVIRIX_TEXT_SP2 = "";

        /// <summary>
        /// settings caption field for another
        /// </summary>
        public static string GROUPBOX_RALVIRIX_TEXT_ASAMA = "";

        /// <summary>
        /// No RiocoCompLib.dll found
        /// </summary>
        public static string RALVIRIX_DLL_NOT_FOUND = "";

        /// <summary>
        /// Can't find the registry key marked "SetPsw",so you must set the Password first
        /// </summary>
        public static string PSW_NOT_EXIST = "";

        /// <summary>
        /// machine not Sirouma 
        /// </summary>
        public static string MACHINE_NOT_SIROUMA = "";

        /// <summary>
        /// Title Notice
        /// </summary>
        public static string MSG_TITLE_NOTICE = "";

        /// <summary>
        /// PELVOVAN Care infomation, for SP1
        /// </summary>
        public static string VCC_STR_SP1 = "";

        /// <summary>
        /// PELVOVAN Care infomation, for SP2
        /// </summary>
        public static string VCC_STR_SP2 = "";

        /// <summary>
        /// PELVOVAN Care infomation, for ASAMA
        /// </summary>
        public static string VCC_STR_ASAMA = "";

        /// <summary>
        /// All members are static and loaded by LoadStringResource, so an instance holds nothing.
        /// Call the loader before any message is shown.
        /// </summary>
        public StringTable()
        {
        }

        /// <summary>
        /// Load string from the resource[language].resx
        /// </summary>
        public static void LoadStringResource()
        {
            // If the base resources are missing, the exception is thrown at the first lookup, and
            // every field keeps its "" default. A failure part way leaves the earlier fields
            // loaded and the later ones at "".
            try
            {
                // The base name must match the namespace plus the resx name compiled into this
                // assembly. The language is chosen from the current UI culture, falling back to
                // the neutral resources.
                ResourceManager resManager = new ResourceManager
                    ("Sony.PELVOVAN.Utility.DRSU.StringTable", System.Reflection.Assembly.GetExecutingAssembly());

                // GetString returns null, not "", for a key absent from every culture, so a field
                // can go from "" to null here. Callers that concatenate or display it must handle
                // null.
                FAIL_SAVE_PSW = resManager.GetString("FAIL_SAVE_PSW");
                ERROR_PSW = resManager.GetString("ERROR_PSW");
                ERROR_PSW_THREE_TIMES = resManager.GetString("ERROR_PSW_THREE_TIMES");
                NEED_INPUT_SAME_PSW = resManager.GetString("NEED_INPUT_SAME_PSW");
                SUCCEED_SAVE_PSW = resManager.GetString("SUCCEED_SAVE_PSW");
                SUCCESS_UNLOCK = resManager.GetString("SUCCESS_UNLOCK");
                PSW_REPEATED_TO_OLD = resManager.GetString("PSW_REPEATED_TO_OLD");
                PSW_WRONG_RULE = resManager.GetString("PSW_WRONG_RULE");
                PSW_NOT_EXIST = resManager.GetString("PSW_NOT_EXIST");
                RESTART_PROMOTION = resManager.GetString("RESTART_PROMOTION");
                RESTART_FORM_TITLE = resManager.GetString("RESTART_FORM_TITLE");
                RESTART_ABORT_PROMOTION = resManager.GetString("RESTART_ABORT_PROMOTION");
                LABLE_UTIL_SET_INFO_SP1 = resManager.GetString("LABLE_UTIL_SET_INFO_SP1");
                LABLE_UTIL_SET_INFO_SP2 = resManager.GetString("LABLE_UTIL_SET_INFO_SP2");
                LABLE_UTIL_SET_INFO_ASAMA = resManager.GetString("LABLE_UTIL_SET_INFO_ASAMA");
                GROUPBOX_RALVIRIX_TEXT_SP1 = resManager.GetString("GROUPBOX_RALVIRIX_TEXT_SP1");
                GROUPBOX_RALVIRIX_TEXT_SP2 = resManager.GetString("GROUPBOX_RALVIRIX_TEXT_SP2");
                GROUPBOX_RALVIRIX_TEXT_ASAMA = resManager.GetString("GROUPBOX_RALVIRIX_TEXT_ASAMA");
                RALVIRIX_DLL_NOT_FOUND = resManager.GetString("RALVIRIX_DLL_NOT_FOUND");
                MACHINE_NOT_SIROUMA = resManager.GetString("MACHINE_NOT_SIROUMA");
                MSG_TITLE_NOTICE = resManager.GetString("MSG_TITLE_NOTICE");
                VCC_STR_SP1 = resManager.GetString("VCC_STR_SP1");
                VCC_STR_SP2 = resManager.GetString("VCC_STR_SP2");
                VCC_STR_ASAMA = resManager.GetString("VCC_STR_ASAMA");
            }
            catch (Exception StringTableEx)
            {
                // The failure is only written to the console, so a windowed run shows nothing and
                // the caller is not told the load failed.
                Console.WriteLine("StringTable Error :" + StringTableEx.Message);
            }
        }
    }
}
