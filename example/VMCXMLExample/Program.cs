/*
 * Checks an optional country code argument, saves it as the CountryCode setting, and then reads
 * the current code back. It prints the base settings, plus the directory, language and texts that
 * depend on that code. The language found for the code chooses which screen title and welcome
 * message are printed.
 */
using System;

namespace DRABEVO
{
    // Prints the settings of the country set in VMCSettings.xml; with a known country code as
    // argument it first stores that code as the country.
    class Program
    {
        static void Main(string[] args)
        {
            VMCXML vmcXml = new VMCXML();
            if (args.Length > 0)
            {
                // The code is checked before saving, so an unknown code is never written and the
                // program stops without printing anything.
                if (!vmcXml.CheckCode(args[0]))
                {
                    Console.WriteLine("Unknown country code: " + args[0]);
                    return;
                }
                if (!vmcXml.EditXML("CountryCode", args[0]))
                {
                    Console.WriteLine("Could not save VMCSettings.xml");
                    return;
                }
            }

            // Read back from the settings rather than taken from args, so the output shows what
            // was actually stored.
            string strCode = vmcXml.GetCountryCode();
            string strLanguage = vmcXml.GetLanguage(strCode);
            Console.WriteLine("CountryCode: " + strCode);
            Console.WriteLine("Language: " + strLanguage);
            Console.WriteLine("DirPath: " + vmcXml.GetDirPath(strCode));
            Console.WriteLine("CommPort: " + vmcXml.GetPort());
            Console.WriteLine("Flag: " + vmcXml.GetFlag());
            Console.WriteLine("Date: " + vmcXml.GetDate());
            Console.WriteLine("VMCPath: " + vmcXml.GetVMCPath());
            Console.WriteLine("Title: " + vmcXml.GetScreen("Title", strLanguage));
            Console.WriteLine("Welcome: " + vmcXml.GetMessage(strLanguage, "Welcome"));
        }
    }
}
