/*
 * Reads and updates the settings file VMCSettings.xml in the application's base directory. Every
 * method loads the file afresh, selects one section (baseSettings, countrySettings or
 * languageSettings) by XPath, walks that section's child elements and compares one attribute of
 * each against a wanted value. No document is kept between calls, so a value saved by EditXML is
 * seen by the next read. The sections link through the country code: GetCountryCode reads it from
 * baseSettings, and GetDirPath or GetLanguage turn it into a countrySettings attribute. Readers
 * return the empty string, or false, when nothing matches or any exception is caught, after
 * writing its message to the console.
 */
using System;
using System.Xml;

namespace DRABEVO
{
    public class VMCXML
    {
        public VMCXML()
        {
        }
        /// <summary>
        /// Sets the value attribute of each baseSettings entry whose key equals strKey and writes
        /// the file back. Returns false, with the error written to the console, when the file
        /// cannot be read or written or an entry lacks its key or value attribute.
        /// </summary>
        public bool EditXML(string strKey, string strValue)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, Load does not fetch external DTDs or entities that the file
                // references.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(AppDomain.CurrentDomain.BaseDirectory + "\\VMCSettings.xml");

                XmlNode Root = xmlDoc.SelectSingleNode("configuration/baseSettings");
                // If the section is absent, Root is null and the foreach throws
                // NullReferenceException, which the catch turns into a false return.
                foreach (XmlNode xn in Root)
                {
                    // The cast expects only elements under the section; any other node kind, such
                    // as an XML comment, throws InvalidCastException and ends in the catch.
                    XmlElement son = (XmlElement)xn;
                    XmlAttribute attr = son.Attributes["key"];
                    // The comparison is ordinal and case-sensitive, and the loop does not stop at
                    // a match, so every entry sharing the key gets the new value.
                    if (attr.Value == strKey)
                    {
                        XmlAttribute attrValue = son.Attributes["value"];
                        // A matching entry without a value attribute throws here, and the file is
                        // left unchanged because Save is only reached after the loop.
                        attrValue.Value = strValue;
                    }
                }

                // The whole document is written back even when no key matched, so an unknown key
                // still returns true without changing any value.
                xmlDoc.Save(AppDomain.CurrentDomain.BaseDirectory + "\\VMCSettings.xml");
                return true;
            }
            catch (Exception e)
            {
                //显示错误信息
                Console.WriteLine(e.Message);
                return false;
            }
        }
        /// <summary>
        /// Returns the value of the baseSettings entry keyed CountryCode, which is the usual input
        /// for GetDirPath, GetLanguage and CheckCode.
        /// </summary>
        public string GetCountryCode()
        {
            // The empty string is what callers get when the key is missing, the file cannot be
            // loaded, or an entry before the match lacks a key attribute.
            string strValue = "";
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(AppDomain.CurrentDomain.BaseDirectory + "\\VMCSettings.xml");

                XmlNode Root = xmlDoc.SelectSingleNode("configuration/baseSettings");
                foreach (XmlNode xn in Root)
                {
                    XmlElement son = (XmlElement)xn;
                    XmlAttribute attr = son.Attributes["key"];
                    // The loop keeps going after a match, so with two CountryCode entries the
                    // later one in the file is returned.
                    if (attr.Value == "CountryCode")
                    {
                        XmlAttribute attrValue = son.Attributes["value"];
                        strValue = attrValue.Value;
                    }
                }

            }
            catch (Exception e)
            {
                //显示错误信息
                Console.WriteLine(e.Message);
            }
            return strValue;
        }

        /// <summary>
        /// Finds the countrySettings entry whose Code equals CountryCode and returns its DirPath,
        /// or the empty string when none matches.
        /// </summary>
        public string GetDirPath(string CountryCode)
        {
            string strValue = "";
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(AppDomain.CurrentDomain.BaseDirectory + "\\VMCSettings.xml");

                XmlNode Root = xmlDoc.SelectSingleNode("configuration/countrySettings");
                foreach (XmlNode xn in Root)
                {
                    XmlElement son = (XmlElement)xn;
                    XmlAttribute attr = son.Attributes["Code"];
                    // An entry lacking a Code attribute throws here, so entries after it are never
                    // examined and the result stays empty unless an earlier entry matched.
                    if (attr.Value == CountryCode)
                    {
                        XmlAttribute attrValue = son.Attributes["DirPath"];
                        strValue = attrValue.Value;
                    }
                }

            }
            catch (Exception e)
            {
                //显示错误信息
                Console.WriteLine(e.Message);
            }
            return strValue;
        }

        /// <summary>
        /// Returns the raw text of the Flag entry in baseSettings; callers must interpret it
        /// themselves.
        /// </summary>
        public string GetFlag()
        {
            string strValue = "";
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(AppDomain.CurrentDomain.BaseDirectory + "\\VMCSettings.xml");

                XmlNode Root = xmlDoc.SelectSingleNode("configuration/baseSettings");
                foreach (XmlNode xn in Root)
                {
                    XmlElement son = (XmlElement)xn;
                    XmlAttribute attr = son.Attributes["key"];
                    if (attr.Value == "Flag")
                    {
                        XmlAttribute attrValue = son.Attributes["value"];
                        strValue = attrValue.Value;
                    }
                }

            }
            catch (Exception e)
            {
                //显示错误信息
                Console.WriteLine(e.Message);
            }
            return strValue;
        }

        /// <summary>
        /// Returns the Date entry exactly as stored, with no parsing into a date.
        /// </summary>
        public string GetDate()
        {
            string strValue = "";
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(AppDomain.CurrentDomain.BaseDirectory + "\\VMCSettings.xml");

                XmlNode Root = xmlDoc.SelectSingleNode("configuration/baseSettings");
                foreach (XmlNode xn in Root)
                {
                    XmlElement son = (XmlElement)xn;
                    XmlAttribute attr = son.Attributes["key"];
                    if (attr.Value == "Date")
                    {
                        XmlAttribute attrValue = son.Attributes["value"];
                        strValue = attrValue.Value;
                    }
                }

            }
            catch (Exception e)
            {
                //显示错误信息
                Console.WriteLine(e.Message);
            }
            return strValue;
        }

        /// <summary>
        /// Reads the entry keyed CommPort, not Port, and returns it as text; an empty result means
        /// the entry is missing or reading failed.
        /// </summary>
        public string GetPort()
        {
            string strValue = "";
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(AppDomain.CurrentDomain.BaseDirectory + "\\VMCSettings.xml");

                XmlNode Root = xmlDoc.SelectSingleNode("configuration/baseSettings");
                foreach (XmlNode xn in Root)
                {
                    XmlElement son = (XmlElement)xn;
                    XmlAttribute attr = son.Attributes["key"];
                    if (attr.Value == "CommPort")
                    {
                        XmlAttribute attrValue = son.Attributes["value"];
                        strValue = attrValue.Value;
                    }
                }

            }
            catch (Exception e)
            {
                //显示错误信息
                Console.WriteLine(e.Message);
            }
            return strValue;
        }

        /// <summary>
        /// Maps a country code to the Language attribute of its countrySettings entry; that name is
        /// what GetScreen and GetMessage match against Name in languageSettings.
        /// </summary>
        public string GetLanguage(string CountryCode)
        {
            string strValue = "";
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(AppDomain.CurrentDomain.BaseDirectory + "\\VMCSettings.xml");

                XmlNode Root = xmlDoc.SelectSingleNode("configuration/countrySettings");
                foreach (XmlNode xn in Root)
                {
                    XmlElement son = (XmlElement)xn;
                    XmlAttribute attr = son.Attributes["Code"];
                    if (attr.Value == CountryCode)
                    {
                        XmlAttribute attrValue = son.Attributes["Language"];
                        strValue = attrValue.Value;
                    }
                }

            }
            catch (Exception e)
            {
                //显示错误信息
                Console.WriteLine(e.Message);
            }
            return strValue;
        }

        /// <summary>
        /// Returns the attribute named by Attr from the languageSettings entry whose Name equals
        /// Language. If that entry lacks the attribute, the null dereference is caught and the
        /// empty string is returned.
        /// </summary>
        public string GetScreen(string Attr,string Language)
        {
            string strValue = "";
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(AppDomain.CurrentDomain.BaseDirectory + "\\VMCSettings.xml");

                XmlNode Root = xmlDoc.SelectSingleNode("configuration/languageSettings");
                foreach (XmlNode xn in Root)
                {
                    XmlElement son = (XmlElement)xn;
                    XmlAttribute attr = son.Attributes["Name"];
                    if (attr.Value == Language)
                    {
                        XmlAttribute attrValue = son.Attributes[Attr];
                        strValue = attrValue.Value;
                    }
                }

            }
            catch (Exception e)
            {
                //显示错误信息
                Console.WriteLine(e.Message);
            }
            return strValue;
        }
        /// <summary>
        /// Returns the VMCPath entry of baseSettings as stored, without checking that the path
        /// exists.
        /// </summary>
        public string GetVMCPath()
        {
            string strValue = "";
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(AppDomain.CurrentDomain.BaseDirectory + "\\VMCSettings.xml");

                XmlNode Root = xmlDoc.SelectSingleNode("configuration/baseSettings");
                foreach (XmlNode xn in Root)
                {
                    XmlElement son = (XmlElement)xn;
                    XmlAttribute attr = son.Attributes["key"];
                    if (attr.Value == "VMCPath")
                    {
                        XmlAttribute attrValue = son.Attributes["value"];
                        strValue = attrValue.Value;
                    }
                }

            }
            catch (Exception e)
            {
                //显示错误信息
                Console.WriteLine(e.Message);
            }
            return strValue;
        }
        /// <summary>
        /// Reports whether any countrySettings entry has a Code equal to CountryCode. It returns
        /// false both when there is no match and when the file cannot be read.
        /// </summary>
        public bool CheckCode(string CountryCode)
        {
            bool Flag = false;
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(AppDomain.CurrentDomain.BaseDirectory + "\\VMCSettings.xml");

                XmlNode Root = xmlDoc.SelectSingleNode("configuration/countrySettings");
                foreach (XmlNode xn in Root)
                {
                    XmlElement son = (XmlElement)xn;
                    XmlAttribute attr = son.Attributes["Code"];
                    if (attr.Value == CountryCode)
                    {
                        // Once set, Flag stays true even if a later entry throws, because the
                        // catch does not reset it.
                        Flag = true;
                    }
                }

            }
            catch (Exception e)
            {
                //显示错误信息
                Console.WriteLine(e.Message);
            }
            return Flag;
        }

        /// <summary>
        /// Reverse lookup from a country's Name to its Code. If two entries share a name, the Code
        /// of the later one is returned.
        /// </summary>
        public string GetCountryCodeByName(string Country)
        {
            string strValue = "";
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(AppDomain.CurrentDomain.BaseDirectory + "\\VMCSettings.xml");

                XmlNode Root = xmlDoc.SelectSingleNode("configuration/countrySettings");
                foreach (XmlNode xn in Root)
                {
                    XmlElement son = (XmlElement)xn;
                    XmlAttribute attr = son.Attributes["Name"];
                    if (attr.Value == Country)
                    {
                        XmlAttribute attrValue = son.Attributes["Code"];
                        strValue = attrValue.Value;
                    }
                }

            }
            catch (Exception e)
            {
                //显示错误信息
                Console.WriteLine(e.Message);
            }
            return strValue;
        }
        /// <summary>
        /// Finds the Code of a country by its Language attribute. Several countries may share a
        /// language, and the last one in file order wins: with entries A and B both listing the
        /// same language, B's code comes back.
        /// </summary>
        public string GetCountryCodeByLang(string Language)
        {
            string strValue = "";
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(AppDomain.CurrentDomain.BaseDirectory + "\\VMCSettings.xml");

                XmlNode Root = xmlDoc.SelectSingleNode("configuration/countrySettings");
                foreach (XmlNode xn in Root)
                {
                    XmlElement son = (XmlElement)xn;
                    XmlAttribute attr = son.Attributes["Language"];
                    if (attr.Value == Language)
                    {
                        XmlAttribute attrValue = son.Attributes["Code"];
                        strValue = attrValue.Value;
                    }
                }

            }
            catch (Exception e)
            {
                //显示错误信息
                Console.WriteLine(e.Message);
            }
            return strValue;
        }
        /// <summary>
        /// Works the same way as GetScreen, but takes the language first and the attribute name
        /// second, so swapping the arguments searches for a language named after the key.
        /// </summary>
        public string GetMessage(string Language,string key)
        {
            string strValue = "";
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(AppDomain.CurrentDomain.BaseDirectory + "\\VMCSettings.xml");

                XmlNode Root = xmlDoc.SelectSingleNode("configuration/languageSettings");
                foreach (XmlNode xn in Root)
                {
                    XmlElement son = (XmlElement)xn;
                    XmlAttribute attr = son.Attributes["Name"];
                    if (attr.Value == Language)
                    {
                        // The key is used as an attribute name, so message texts are stored as
                        // attributes of the language element, one attribute per key.
                        XmlAttribute attrValue = son.Attributes[key];
                        strValue = attrValue.Value;
                    }
                }

            }
            catch (Exception e)
            {
                //显示错误信息
                Console.WriteLine(e.Message);
            }
            return strValue;
        }
    }
}
