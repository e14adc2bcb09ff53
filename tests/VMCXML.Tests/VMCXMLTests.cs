/*
 * Exercises VMCXML against the real VMCSettings.xml: base setting reads, country and language
 * lookups, and saving through EditXML. It also covers the empty or false results expected for
 * unknown keys, a missing file and malformed entries. Each test snapshots the file in the
 * constructor and writes it back in Dispose. Parallel runs are disabled because all tests share
 * that one file.
 */
using System;
using System.IO;
using System.Xml;
using DRABEVO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DRABEVO.Tests
{
    // Every test works on the VMCSettings.xml that the build copies beside the tests and puts it
    // back as it was afterwards.
    public class VMCXMLTests : IDisposable
    {
        /// <summary>
        /// The tests depend on VMCXML reading and writing this same file, as the deletion and edit
        /// checks show.
        /// </summary>
        private readonly string strPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VMCSettings.xml");
        private readonly string strOriginal;
        private readonly VMCXML vmcXml = new VMCXML();

        public VMCXMLTests()
        {
            // xUnit builds a new instance for every test, so this snapshot is taken fresh before
            // each one.
            strOriginal = File.ReadAllText(strPath);
        }

        public void Dispose()
        {
            // Runs after every test, passed or failed, and also recreates the file that the
            // missing-file test deletes.
            File.WriteAllText(strPath, strOriginal);
        }

        [Fact]
        public void ReadsBaseSettings()
        {
            Assert.Equal("CN", vmcXml.GetCountryCode());
            Assert.Equal("1", vmcXml.GetFlag());
            Assert.Equal("2026-12-13", vmcXml.GetDate());
            Assert.Equal("COM1", vmcXml.GetPort());
            Assert.Equal("C:\\VMC\\", vmcXml.GetVMCPath());
        }

        [Fact]
        public void EditXMLSavesBaseSetting()
        {
            vmcXml.EditXML("CommPort", "COM3");

            Assert.Equal("COM3", vmcXml.GetPort());
            // Reloads from disk to prove the value was saved, not just held in memory.
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(strPath);
            XmlElement son = (XmlElement)xmlDoc.SelectSingleNode("configuration/baseSettings/*[@key='CommPort']");
            Assert.Equal("COM3", son.GetAttribute("value"));
        }

        [Fact]
        public void LooksUpCountries()
        {
            Assert.True(vmcXml.CheckCode("GB"));
            Assert.Equal("C:\\VMC\\GB\\", vmcXml.GetDirPath("GB"));
            Assert.Equal("English", vmcXml.GetLanguage("GB"));
            Assert.Equal("CN", vmcXml.GetCountryCodeByName("China"));
            Assert.Equal("GB", vmcXml.GetCountryCodeByLang("English"));
        }

        [Fact]
        public void ReadsTextsOfTheCountryLanguage()
        {
            string strLanguage = vmcXml.GetLanguage(vmcXml.GetCountryCode());

            Assert.Equal("Chinese", strLanguage);
            Assert.Equal("主菜单", vmcXml.GetScreen("Title", strLanguage));
            Assert.Equal("欢迎", vmcXml.GetMessage(strLanguage, "Welcome"));
        }

        [Fact]
        public void EditXMLWithUnknownKeyChangesNothing()
        {
            // Comparing the whole OuterXml catches any change, including an added element.
            XmlDocument before = new XmlDocument();
            before.Load(strPath);

            vmcXml.EditXML("Unknown", "x");

            XmlDocument after = new XmlDocument();
            after.Load(strPath);
            Assert.Equal(before.OuterXml, after.OuterXml);
        }

        [Fact]
        public void UnknownCodeNameOrLanguageGivesNothing()
        {
            Assert.False(vmcXml.CheckCode("XX"));
            // Lookups by code, name or language must return an empty string rather than null when
            // nothing matches.
            Assert.Equal("", vmcXml.GetDirPath("XX"));
            Assert.Equal("", vmcXml.GetLanguage("XX"));
            Assert.Equal("", vmcXml.GetCountryCodeByName("Nowhere"));
            Assert.Equal("", vmcXml.GetCountryCodeByLang("Latin"));
            Assert.Equal("", vmcXml.GetScreen("Title", "Latin"));
            Assert.Equal("", vmcXml.GetMessage("Latin", "Welcome"));
        }

        [Fact]
        public void TextItemTheLanguageLacksGivesNothing()
        {
            // The language exists but lacks the item, which must also give an empty string.
            Assert.Equal("", vmcXml.GetScreen("Missing", "English"));
            Assert.Equal("", vmcXml.GetMessage("English", "Missing"));
        }

        [Fact]
        public void MissingSettingsFileGivesNothingAndSavesNothing()
        {
            // With no file, reads must give empty results and EditXML must not create one.
            File.Delete(strPath);

            Assert.Equal("", vmcXml.GetCountryCode());
            Assert.False(vmcXml.CheckCode("CN"));
            vmcXml.EditXML("CommPort", "COM3");
            Assert.False(File.Exists(strPath));
        }

        [Fact]
        public void ChildWithoutAttributeGivesNothingAndSavesNothing()
        {
            // Puts an element lacking the expected attribute before the CountryCode setting, the
            // CN country entry and the Chinese language entry.
            string strBroken = strOriginal.Replace("<add key=\"CountryCode\"", "<add other=\"\" /><add key=\"CountryCode\"")
                .Replace("<add Code=\"CN\"", "<add Name=\"Nowhere\" /><add Code=\"CN\"")
                .Replace("<add Name=\"Chinese\"", "<add Title=\"\" /><add Name=\"Chinese\"");
            File.WriteAllText(strPath, strBroken);

            Assert.Equal("", vmcXml.GetCountryCode());
            Assert.False(vmcXml.CheckCode("CN"));
            Assert.Equal("", vmcXml.GetScreen("Title", "Chinese"));
            vmcXml.EditXML("CommPort", "COM3");
            // An exact text comparison means even a reformatted save would fail.
            Assert.Equal(strBroken, File.ReadAllText(strPath));
        }
    }
}
