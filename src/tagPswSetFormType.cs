using System.Windows.Forms;

namespace Sony.PELVOVAN.Utility.DRSU
{
    /// <summary>
    /// set password form's type
    /// </summary>
    public enum tagPswSetFormType
    {
        /// <summary>
        /// create form type
        /// </summary>
        CREATE_FORM_TYPE = 0,/* create form type*/

        /// <summary>
        /// modified form type
        /// </summary>
        MODIFIED_FORM_TYPE = 1,/* modified form type*/

        /// <summary>
        /// invalide form type
        /// </summary>
        INVALID_FORM_TYPE = 2
    };
}
