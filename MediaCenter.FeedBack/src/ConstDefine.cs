/*
 * Holds shared constants: two unsigned integer values and a default GUID string.
 */
namespace MediaCenter
{
    public class ConstDefine
    {
        public const uint KeyN = 1340921353;
        public const uint KeyD = 1047186577;
        public static string DefaultGuid = "{ACE23B74-62E0-48B6-A676-B2B6E8401BD2}";
    }
}
