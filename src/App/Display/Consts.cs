namespace App.Display
{
    internal static class Consts
    {
        // between width and height in a resolution's text, e.g. "1280x720"
        public const string RESOLUTION_SEPARATOR = "x";
    }
}
