/*
 * Prints text, numbers, error statuses and exceptions to the active document's command line by
 * turning each into a string for one string overload.
 */
using ZwSoft.ZwCAD.ApplicationServices;
using System;

namespace ZWLibrary {
	public class ZWPrinter {
		public static void Print(ZwSoft.ZwCAD.Runtime.ErrorStatus val) {
            Print(val.ToString());
        }
        public static void Print(System.Exception val) { Print(val.ToString()); }
        public static void NewLine() { Print("\n"); }
        public static void Print(int p) {
            Print(p.ToString());
        }

        public static void Print(string val)
        {
            try
            {
                // With no active document this throws, and the text goes to the console instead.
                Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage(val);

            }
            catch (System.Exception e)
            {
                Console.Write(e);
            }
        }

        public static void Print(double val)
        {
            Print(val.ToString());
        }

    }
}
