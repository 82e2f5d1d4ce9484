// Stand-in for the LTGame framework's LTResCommon and LTLocalVersion (not the studio's code): resource folder names.
namespace LTGame.Res
{
    public static class LTResCommon
    {
        public const string Path_Android = "Android";
        public const string Path_IOS = "IOS";
        public const string Path_PC = "PC";
        public const string localVersionName = "version.json";
    }

    public class LTLocalVersion
    {
    }
}
