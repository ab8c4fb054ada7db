/*
 * Holds the three dragon colour names as static, reassignable string fields.
 */
using System.Windows.Forms;

namespace TheThreeDragons
{
    public static class DragonColors
    {
        public static string Red = "Red";
        public static string White = "White";
        public static string Green = "Green";

    }
}
