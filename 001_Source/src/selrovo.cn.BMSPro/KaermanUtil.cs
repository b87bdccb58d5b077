/*
 * Declares an empty public class with no members.
 */
namespace selrovo.cn.BMSPro {
    public class KaermanUtil
    {

    }
}
