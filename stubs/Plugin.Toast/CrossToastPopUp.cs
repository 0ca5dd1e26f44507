// Stand-in for the toast plugin (Plugin.Toast), whose package is not served here:
// a toast shows by writing the line "toast: <message>" to standard output.
using System;

namespace Plugin.Toast
{
    public class CrossToastPopUp
    {
        public static bool IsSupported => true;

        public static CrossToastPopUp Current { get; } = new CrossToastPopUp();

        public void ShowToastMessage(string message)
        {
            Console.WriteLine("toast: " + message);
        }
    }
}
