// Stand-in for DevExpress.Skins: skins are DevExpress's own drawing; the stand-in controls use the plain
// Windows Forms look, so enabling form skins changes nothing.
namespace DevExpress.Skins
{
    public static class SkinManager
    {
        public static void EnableFormSkins() { }
    }
}
