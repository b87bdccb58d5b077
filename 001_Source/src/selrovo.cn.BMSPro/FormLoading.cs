/*
 * Declares a class with no fields and a constructor that does nothing.
 */
namespace selrovo.cn.BMSPro
{
    public class FormLoading
    {
        public FormLoading()
        {
        }
    }
}
