// Stand-in for the maker's UI library WUL: product registration answers as an unregistered copy.
namespace WUL.Reg
{
    public static class WSProductReg
    {
        /// <summary>The registered e-mail; empty, as nothing registers the copy.</summary>
        public static string Email { get; } = string.Empty;
    }
}
