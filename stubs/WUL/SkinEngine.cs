// Stand-in for the maker's UI library WUL: no skin is drawn.
namespace WUL.Engine
{
    public static class SkinEngine
    {
        public static void ChangeSkin(string skinName)
        {
        }
    }
}
